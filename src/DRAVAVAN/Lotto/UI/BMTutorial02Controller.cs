/*
 * Runs the second tutorial step, built from the balloon minigame it receives. Next saves both
 * tutorial flags, starts the balloon game and clears itself.
 */
using UnityEngine;
using Altetia.UGUI.Controls;
using Altetia.AssetManagement;

namespace DRAVAVAN.Lotto.UI
{
	public class BMTutorial02Controller : BaseTutorialController
	{
		private BalloonPopMinigameController m_Minigame;

		public BMTutorial02Controller(object _data) : base("BMTutorial02_KProc.prefab")
		{
			m_Minigame = (BalloonPopMinigameController)_data;

			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			// Picks the singular or plural word, e.g. 1 gives "Pop 1 Balloon", 3 gives "Pop 3
			// Balloons".
			string numBalloonsText = m_Minigame.TutorialBalloonPicks == 1 ? "Balloon" : "Balloons";
			m_Message = "Pop " + m_Minigame.TutorialBalloonPicks + " " + numBalloonsText + " to reveal what's inside! " + 
						"Pop the special balloon and you'll reveal a scratch card that could be worth up to $100!";
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			// Runs after the base load so m_Content exists; it zeroes the blocker material's
			// _Alpha.
			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0);
		}

		override protected void OnNextBtnPressed()
		{
			//Save the tutorial flags as complete
			AppContent.Instance.TutorialManager.SaveFlag("BMTutorial01", true);
			// Both steps are marked done here, so the first step is recorded only once the second
			// is acknowledged.
			AppContent.Instance.TutorialManager.SaveFlag("BMTutorial02", true);

			//Show the minigame.
			m_Minigame.ActualInitBalloonGame();

			//Clear self.
			ClearSelf();
		}

		override protected void DisposeSelf()
		{
			// Clears the flag that BMTutorial01Controller raised in its constructor.
			AppContent.Instance.IsTutorialPresent = false;
			m_Minigame = null;

			base.DisposeSelf();
		}
	}
}
