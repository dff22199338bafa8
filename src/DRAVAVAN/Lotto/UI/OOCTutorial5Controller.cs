/*
 * Shows the OOCTutorial05_KProc.prefab step, which has a next button that opens OOCTutorial06. It
 * sets IsTutorialPresent in its constructor, before the prefab loads.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class OOCTutorial5Controller : BaseTutorialController 
	{
		public OOCTutorial5Controller(object _data) : base("OOCTutorial05_KProc.prefab")
		{
			// This class has no DisposeSelf override, so the flag stays set until
			// OOCTutorial6Controller's DisposeSelf clears it.
			AppContent.Instance.IsTutorialPresent = true;
			
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "Way to go! You just earned free chips!";
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
		}
		
		protected override void OnNextBtnPressed ()
		{
			AppContent.Instance.TutorialManager.ShowTutorial("OOCTutorial06", "OOCTutorial05", null);
		}
	}
}
