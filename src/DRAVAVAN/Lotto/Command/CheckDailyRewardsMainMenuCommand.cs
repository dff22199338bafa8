/*
 * Shows the main-menu daily token bonus prompt when AppContent holds a main-menu reward with a
 * positive bonus, and completes at once otherwise. It records a tracking event when the prompt
 * opens and another when the bonus is collected. The end of the prompt's playout, signalled by
 * OnPlayOutComplete, counts as collecting. The handler then detaches, clears the shared reward,
 * records the collection and completes.
 */
using System;
using System.Collections.Generic;
using Altetia.Command;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using Altetia.Util;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckDailyRewardsMainMenuCommand : AbstractCommand
	{
		private DailyTokenBonusPromptController m_DailyTokenBonusController;

		public CheckDailyRewardsMainMenuCommand () : base ()
		{
		}

		protected override void ExecuteActual ()
		{
			if(AppContent.Instance.DailyRewardMainMenu != null && AppContent.Instance.DailyRewardMainMenu.BonusAmount > 0)
			{
				Dictionary<string, string> replacements = new Dictionary<string, string>();

				// Only the first space-separated word of FullName is used, so a name such as
				// "first last" gives "first". A null FullName yields an empty string instead.
				replacements.Add("cv_name", (AppContent.Instance.PendingLocalLoadUserData.FullName != null ?
						AppContent.Instance.PendingLocalLoadUserData.FullName.Split(' ')[0] : string.Empty));
				
				// Only the header goes through StringContextualizer.ParseVars, so it is the only
				// copy that receives the cv_name value.
				string header = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_DAILY_REWARDS_HEADER", null), replacements);
				string body = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_DAILY_REWARDS_BODY", null);
				string subBody = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_DAILY_REWARDS_SUB_BODY", null);
				string button = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_DAILY_REWARDS_BUTTON", null);
				m_DailyTokenBonusController = AppContent.Instance.ContentManager.Show<DailyTokenBonusPromptController>(new DailyTokenBonusPromptController(AppContent.Instance.DailyRewardMainMenu), false);
				m_DailyTokenBonusController.OnPlayOutComplete += HandleCollectBonusViaDismiss;

				AppContent.Instance.TrackingManager.TrackEvent(
						"MainMenu_DailyBonusOpen", null, TrackingConstants.SDK_LOTTO_SET);
			}
			else
			{
				CompleteCommand ();
			}
		}

		private void HandleCollectBonusViaDismiss (object sender, EventArgs e)
		{
			HandleCollectBonus ();
		}
		
		private void HandleCollectBonus ()
		{
			m_DailyTokenBonusController.OnPlayOutComplete -= HandleCollectBonusViaDismiss;
			// Clearing DailyRewardMainMenu makes a later run of this command take the else branch
			// and complete without showing the prompt.
			AppContent.Instance.DailyRewardMainMenu = null;

			AppContent.Instance.TrackingManager.TrackEvent(
					"MainMenu_DailyBonusCollected", null, TrackingConstants.SDK_LOTTO_SET);

			CompleteCommand ();
		}

		protected override void DisposeSelf()
		{
			m_DailyTokenBonusController = null;
			base.DisposeSelf ();
		}
	}
}
