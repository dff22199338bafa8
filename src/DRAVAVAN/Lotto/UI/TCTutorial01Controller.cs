/*
 * First treasure tutorial step. It sets IsTutorialPresent in its constructor, zeroes the blocker's
 * _Alpha after load, and opens TCTutorial02 with null data when next is pressed. It saves no flag
 * itself.
 */
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
	public class TCTutorial01Controller : BaseTutorialController 
	{		
		public TCTutorial01Controller(object _data) : base("TCTutorial01_KProc.prefab")
		{
			AppContent.Instance.IsTutorialPresent = true;
			
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "You unlocked your first treasure item by matching the number on the <#ffe92d>Treasure Ball!</color>";
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
		}
		
		protected override void OnNextBtnPressed ()
		{
			AppContent.Instance.TutorialManager.ShowTutorial("TCTutorial02", "TCTutorial01", null);
		}
	}
}
