/*
 * Shows the daily rewards prompt when AppContent holds a blast-mode reward with a positive bonus,
 * and completes once the prompt has played out. Otherwise it completes at once. The shared reward
 * is cleared after playout, so a later run of this command skips the prompt.
 */
using System;
using UnityEngine;
using Altetia.Command;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckDailyRewardsBlastModeCommand : AbstractCommand
	{
		private DailyRewardsPromptController m_DailyRewardsPromptController;

		public CheckDailyRewardsBlastModeCommand () : base ()
		{
		}
		
		protected override void ExecuteActual ()
		{
			// A null reward, or a BonusAmount of zero or less, takes the else branch; for example,
			// a BonusAmount of 0 completes the command immediately without showing anything.
			if(AppContent.Instance.DailyRewardBlastMode != null && AppContent.Instance.DailyRewardBlastMode.BonusAmount > 0)
			{
				Debug.Log("Showing Daily Rewards");

				DailyRewardsPromptDataVO model = new DailyRewardsPromptDataVO ();
				model.DaysReturned = AppContent.Instance.DailyRewardBlastMode.UserConsecutiveDays;
				model.TotalChipsAwarded = AppContent.Instance.DailyRewardBlastMode.BonusAmount;
				m_DailyRewardsPromptController = AppContent.Instance.ContentManager.Show<DailyRewardsPromptController>(new DailyRewardsPromptController(model), false);
				m_DailyRewardsPromptController.OnPlayOutComplete += HandleDailyRewardsPlayOut;
			}
			else
			{
				CompleteCommand ();
			}
		}

		private void HandleDailyRewardsPlayOut (object sender, EventArgs e)
		{
			// Detaching before the field is nulled keeps the controller from calling back into a
			// command that has already finished.
			m_DailyRewardsPromptController.OnPlayOutComplete -= HandleDailyRewardsPlayOut;
			m_DailyRewardsPromptController = null;
			AppContent.Instance.DailyRewardBlastMode = null;
			CompleteCommand ();
		}

		private void HandleCollectBonus ()
		{
			AppContent.Instance.DailyRewardBlastMode = null;
			CompleteCommand ();
		}

		protected override void DisposeSelf()
		{
			m_DailyRewardsPromptController = null;
			base.DisposeSelf ();
		}
	}
}
