/*
 * Runs the first bonus-round tutorial step. The constructor casts its untyped data to the game
 * view and sets the Next-button message. It also raises AppContent's IsTutorialPresent flag, which
 * BMTutorial02Controller later clears when it is disposed. Pressing Next schedules the game view's
 * minigame display one second later and then clears this controller.
 */
using UnityEngine;
using Altetia.UGUI.Controls;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Game;


namespace DRAVAVAN.Lotto.UI
{
	public class BMTutorial01Controller : BaseTutorialController
	{
		private LottoGameViewController m_GameView;

		public BMTutorial01Controller(object _data) : base("BMTutorial01_KProc.prefab")
		{
			// A direct cast, so passing anything other than a LottoGameViewController throws here.
			m_GameView = (LottoGameViewController)_data;

			AppContent.Instance.IsTutorialPresent = true;
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "Great! You triggered the bonus round by collecting 3 or more BLAST letters!";
		}

		override protected void OnNextBtnPressed()
		{
			//Show the minigame.
			AssetManager.Instance.UpdateHandle.CallLaterSeconds(1, m_GameView.ActualShowMinigame);

			//Clear self.
			ClearSelf();
		}

		override protected void DisposeSelf()
		{
			m_GameView = null;

			base.DisposeSelf();
		}
	}
}
