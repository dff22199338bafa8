/*
 * Shows a prize wheel tutorial step that ends when the wheel starts spinning. The constructor
 * takes the PrizeWheelMinigameController from _data. After the prefab loads, the step sets
 * IsTutorialPresent, zeroes the blocker's _Alpha, deactivates the blocker object and subscribes to
 * OnWheelStartSpinning. The first spin unsubscribes, saves the PWTutorial01 flag and clears the
 * step. DisposeSelf resets the flag, detaches the handler if the controller reference is still
 * held, and drops that reference.
 */
using System;
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
	public class PWTutorial01Controller : BaseTutorialController 
	{
		private PrizeWheelMinigameController m_PrizeWheelGame;
		
		public PWTutorial01Controller(object _data) : base("PWTutorial01_KProc.prefab")
		{
			// _data must be a PrizeWheelMinigameController: any other type throws
			// InvalidCastException, and null passes the cast but makes the subscription after load
			// throw.
			m_PrizeWheelGame = (PrizeWheelMinigameController)_data;
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			AppContent.Instance.IsTutorialPresent = true;
			
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = false;
			m_Message = "Swipe down on the wheel to spin!";
			
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
			// The blocker's GameObject is also deactivated here, which the other steps shown do
			// not do.
			m_Content.Blocker.gameObject.SetActive(false);
			
			// Subscribed only after loading; disposing detaches this handler.
			m_PrizeWheelGame.OnWheelStartSpinning += HandleOnWheelStartSpinning;
		}
		
		private void HandleOnWheelStartSpinning(object sender, EventArgs e)
		{
			// Detaching at once means only the first spin saves the flag and clears the step.
			m_PrizeWheelGame.OnWheelStartSpinning -= HandleOnWheelStartSpinning;
			
			AppContent.Instance.TutorialManager.SaveFlag("PWTutorial01", true);
			
			ClearSelf();
		}
		
		protected override void PlayOut()
		{
			base.PlayOut();
		}
		
		protected override void DisposeSelf()
		{
			AppContent.Instance.IsTutorialPresent = false;
			
			// The null check keeps DisposeSelf from throwing once the reference below has been
			// cleared.
			if (m_PrizeWheelGame != null)
				m_PrizeWheelGame.OnWheelStartSpinning -= HandleOnWheelStartSpinning;
			
			m_PrizeWheelGame = null;
			
			base.DisposeSelf();
		}
	}
}
