/*
 * Second and final treasure tutorial step. Pressing next saves both TC flags and clears the step.
 * DisposeSelf resets the IsTutorialPresent flag that TCTutorial01Controller set.
 */
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
	public class TCTutorial02Controller : BaseTutorialController 
	{		
		public TCTutorial02Controller(object _data) : base("TCTutorial02_KProc.prefab")
		{
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "Earn a huge bonus in each room by collecting all 9 treasures!";
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
		}
		
		protected override void OnNextBtnPressed ()
		{
			// Both flags are saved only here, so leaving the sequence during step 01 records
			// neither.
			AppContent.Instance.TutorialManager.SaveFlag("TCTutorial01", true);
			AppContent.Instance.TutorialManager.SaveFlag("TCTutorial02", true);
			
			ClearSelf();
		}
		
		protected override void PlayOut()
		{
			base.PlayOut();
		}
		
		protected override void DisposeSelf()
		{
			// Pairs with the flag that TCTutorial01Controller set in its constructor.
			AppContent.Instance.IsTutorialPresent = false;
			
			base.DisposeSelf();
		}
	}
}
