/*
 * Shows a tutorial step from OOCTutorial03_KProc.prefab that has a message and no next button, so
 * the only way forward is the get_more_chips_pressed event. After the prefab loads, the step sets
 * the blocker material's _Alpha to 0 and subscribes to that event on the shared Subscriber. The
 * handler unsubscribes, sets ShouldOnlyShowVideoIncentiveCell and asks the TutorialManager for
 * OOCTutorial04, passing OOCTutorial03 as the current step. DisposeSelf unsubscribes as well, so
 * the handler is detached whether or not the event fired.
 */
using System;
using UnityEngine;

using Altetia.Util;


namespace DRAVAVAN.Lotto.UI
{
	public class OOCTutorial3Controller : BaseTutorialController 
	{
		public OOCTutorial3Controller(object _data) : base("OOCTutorial03_KProc.prefab")
		{
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = false;
			m_Message = "Click here to open the free chips menu.";
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
			
			Subscriber.Instance.Subscribe("get_more_chips_pressed", HandleGetMoreChipsPressed);
		}
		
		private void HandleGetMoreChipsPressed()
		{
			// The handler detaches first, so a repeated press cannot request OOCTutorial04 a
			// second time.
			Subscriber.Instance.Unsubscribe("get_more_chips_pressed", HandleGetMoreChipsPressed);
			AppContent.Instance.ShouldOnlyShowVideoIncentiveCell = true;
			AppContent.Instance.TutorialManager.ShowTutorial("OOCTutorial04", "OOCTutorial03", null);
		}
		
		protected override void DisposeSelf()
		{
			Subscriber.Instance.Unsubscribe("get_more_chips_pressed", HandleGetMoreChipsPressed);
			
			base.DisposeSelf();
		}
	}
}
