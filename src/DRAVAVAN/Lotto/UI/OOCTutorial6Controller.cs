/*
 * Shows the final OOC step from OOCTutorial06_KProc.prefab. Pressing next saves completion flags
 * for OOC steps 01 through 06, tracks a Monetize_Tuto_complete event under
 * TrackingConstants.SDK_LOTTO_SET, and clears the step. DisposeSelf then clears the
 * IsTutorialPresent flag that OOCTutorial5Controller set.
 */
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
	public class OOCTutorial6Controller : BaseTutorialController 
	{
		public OOCTutorial6Controller(object _data) : base("OOCTutorial06_KProc.prefab")
		{
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "If you need more, just visit the free chips menu to load up!";
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
		}
		
		protected override void OnNextBtnPressed ()
		{
			// All six flags are rewritten here, including the four that OOCTutorial4Controller's
			// PlayOut already saved.
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial01", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial02", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial03", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial04", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial05", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial06", true);
			
			AppContent.Instance.TrackingManager.TrackEvent("Monetize_Tuto_complete", null, DRAVAVAN.Lotto.Data.TrackingConstants.SDK_LOTTO_SET);
			
			ClearSelf();
		}
		
		protected override void DisposeSelf()
		{
			// Clears the IsTutorialPresent flag that was set in OOCTutorial5Controller's
			// constructor.
			AppContent.Instance.IsTutorialPresent = false;
			
			base.DisposeSelf();
		}
	}
}
