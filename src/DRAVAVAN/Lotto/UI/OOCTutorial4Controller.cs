/*
 * Shows the OOCTutorial04_KProc.prefab step, which waits for the watch_video_pressed event on the
 * Subscriber and then clears itself. PlayOut saves completion flags for OOC steps 01 through 04.
 * DisposeSelf unsubscribes and resets ShouldOnlyShowVideoIncentiveCell and IsTutorialPresent.
 */
using System;
using UnityEngine;

using Altetia.Util;


namespace DRAVAVAN.Lotto.UI
{
	public class OOCTutorial4Controller : BaseTutorialController 
	{
		public OOCTutorial4Controller(object _data) : base("OOCTutorial04_KProc.prefab")
		{
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = false;
			m_Message = "Great! Now click here to watch a short video!";
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
			
			Subscriber.Instance.Subscribe("watch_video_pressed", HandleWatchVideoPressed);
		}
		
		private void HandleWatchVideoPressed()
		{
			Subscriber.Instance.Unsubscribe("watch_video_pressed", HandleWatchVideoPressed);
			
			ClearSelf();
		}
		
		protected override void PlayOut()
		{
			// Steps 01 to 03 save no flags of their own in the code shown, so all four flags are
			// written together here before base.PlayOut runs.
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial01", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial02", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial03", true);
			AppContent.Instance.TutorialManager.SaveFlag("OOCTutorial04", true);
			
			base.PlayOut();
		}
		
		protected override void DisposeSelf()
		{
			Subscriber.Instance.Unsubscribe("watch_video_pressed", HandleWatchVideoPressed);
			
			// Undoes the flag that OOCTutorial3Controller's handler set just before it opened this
			// step.
			AppContent.Instance.ShouldOnlyShowVideoIncentiveCell = false;
			AppContent.Instance.IsTutorialPresent = false;
			
			base.DisposeSelf();
		}
	}
}
