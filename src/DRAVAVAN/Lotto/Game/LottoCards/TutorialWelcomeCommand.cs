/*
 * Opens the tutorial with a greeting behind the blocker and finishes when the begin button is
 * clicked. Both labels are filled at construction from localized copy, so they reflect the user
 * data available at that moment.
 */
using System.Collections.Generic;
using Altetia.UGUI.Controls;
using Altetia.Util;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class TutorialWelcomeCommand : BaseTutorialCommand
	{
		public TutorialWelcomeCommand(ViewLottoCardsTutorialController _tutController) : base(_tutController)
		{
			HideContainer();

			var variables = new Dictionary<string, string>();
			// cv_name is the text before the first space in FullName, the whole name when it has
			// no space, and empty when FullName is null. Example: "First Last" gives "First".
			variables.Add("cv_name", AppContent.Instance.PendingLocalLoadUserData.FullName != null ? AppContent.Instance.PendingLocalLoadUserData.FullName.Split(' ')[0] : string.Empty);
			var message = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_WELCOME_MESSAGE"), variables);
			m_TutorialController.ViewContent.WelcomeMessageLbl.text = message;

			// Set Begin Button Label
			m_TutorialController.ViewContent.WelcomeBeginBtnLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_WELCOME_BUTTON_BEGIN");
		}

		protected override void ExecuteActual()
		{
			base.ExecuteActual();

			EnableBlocker();
			ShowContainer();

			m_TutorialController.ViewContent.WelcomeBeginBtn.OnClick += HandleOnButtonClick;
		}

		/// <summary>
		/// The begin button is unsubscribed before hiding so a second click cannot complete the
		/// step again.
		/// </summary>
		private void DoComplete()
		{
			m_TutorialController.ViewContent.WelcomeBeginBtn.OnClick -= HandleOnButtonClick;

			HideContainer();
			DisableBlocker();
			CompleteCommand();
		}

		private void ShowContainer()
		{
			m_TutorialController.ViewContent.WelcomeContainer.gameObject.SetActive(true);
		}

		private void HideContainer()
		{
			m_TutorialController.ViewContent.WelcomeContainer.gameObject.SetActive(false);
		}

		private void HandleOnButtonClick(object sender, UGUIInteractionEventArgs e)
		{
			DoComplete();
		}
	}
}
