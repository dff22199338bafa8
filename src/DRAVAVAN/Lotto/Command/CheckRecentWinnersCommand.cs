/*
 * Counts winners that are new since a stored timestamp and feeds them into the main menu
 * controller. It first runs LoadWinnersDataCommand to get the timestamp. It then starts two
 * winner-service requests at once: one for regular winners, and one for jackpot winners plus a
 * featured winner. Both write into a fresh WinnersDataVO on the controller. Each success marks
 * entries at or after the timestamp as new and adds them to WinnerCount. The command completes
 * when both requests have succeeded, or on the first failure.
 */
using UnityEngine;
using System;
using Altetia.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckRecentWinnersCommand : AbstractCommand
	{
		private ViewBlastMainMenuController m_BlastMainMenuController;
		private LoadWinnersDataCommand m_LoadWinnersDataCommand;
		/// <summary>
		/// Set by the two success handlers; CheckForComplete needs both to be true, so the order in
		/// which the responses arrive does not matter.
		/// </summary>
		private bool m_HasCheckedWinners;
		private bool m_HasCheckedJackpots;
		/// <summary>
		/// Set by the first failure so that a later success or second failure neither touches the
		/// controller nor completes the command a second time.
		/// </summary>
		private bool m_HasFailed;
		
		public CheckRecentWinnersCommand (ViewBlastMainMenuController _blastMainMenuController) 
		{
			m_BlastMainMenuController = _blastMainMenuController;
		}
		
		protected override void ExecuteActual () 
		{
			Debug.Log("Check Winners");
			
			// Reset before any request, because both success handlers only add to the count.
			m_BlastMainMenuController.WinnerCount = 0;
			
			m_LoadWinnersDataCommand = new LoadWinnersDataCommand();
			m_LoadWinnersDataCommand.OnComplete += HandleLoadWinnersDataOnComplete;
			m_LoadWinnersDataCommand.Execute();
		}

		private void HandleLoadWinnersDataOnComplete (object sender, EventArgs e)
		{
			if(m_LoadWinnersDataCommand.WasSuccessful)
			{
				m_BlastMainMenuController.RecentWinnerTimeStamp = new DateTime(m_LoadWinnersDataCommand.Ticks.Ticks);
			}else{
				// With no stored timestamp, the Unix epoch is used, so every winner won on or
				// after 1 January 1970 counts as new.
				m_BlastMainMenuController.RecentWinnerTimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			}
			
			m_LoadWinnersDataCommand.Dispose();
			m_LoadWinnersDataCommand = null;
			
			m_BlastMainMenuController.WinnersDataVO = new WinnersDataVO();
			
			GetWinnerDataService winnerDataService = new GetWinnerDataService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, false);
			winnerDataService.Call(HandleWinnersDataServiceSuccess, HandleWinnersDataServiceFailure);
			
			GetWinnerDataService winnerJackpotDataService = new GetWinnerDataService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, true);
			winnerJackpotDataService.Call(HandleJackpotWinnersDataServiceSuccess, HandleWinnersDataServiceFailure);
		}

		private void HandleWinnersDataServiceSuccess (object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			if(m_HasFailed)
			{
				return;
			}
			
			GetWinnerDataService winnerDataService = e.CastService<GetWinnerDataService>();
			m_BlastMainMenuController.WinnersDataVO.recentWinners = winnerDataService.Winners;
			
			m_HasCheckedWinners = true;
			
			// A null list still marks the regular half as done, but it skips the notification
			// refresh.
			if(winnerDataService.Winners == null)
			{
				CheckForComplete();
				return;
			}
			
			foreach(WinnerDataVO winner in winnerDataService.Winners)
			{
				// CompareTo returns zero or less when the timestamp is not later than timeWon.
				// With a stamp of 10:00, winners at 10:00 and 10:05 count, and one at 9:59 does
				// not.
				if(m_BlastMainMenuController.RecentWinnerTimeStamp.CompareTo(winner.timeWon) <= 0 )
				{
					m_BlastMainMenuController.WinnerCount++;
					winner.isNew = true;
				}
			}
			
			m_BlastMainMenuController.UpdateWinnerButtonNotification();
			
			CheckForComplete();
		}
		
		private void HandleJackpotWinnersDataServiceSuccess (object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			if(m_HasFailed)
			{
				return;
			}
			
			GetWinnerDataService winnerDataService = e.CastService<GetWinnerDataService>();
			m_BlastMainMenuController.WinnersDataVO.jackpotWinners = winnerDataService.Winners;
			m_BlastMainMenuController.WinnersDataVO.featuredWinner = winnerDataService.FeaturedWinner;
			
			m_HasCheckedJackpots = true;
			
			if(winnerDataService.Winners != null)
			{
				foreach(WinnerDataVO winner in winnerDataService.Winners)
				{
					if(m_BlastMainMenuController.RecentWinnerTimeStamp.CompareTo(winner.timeWon) <= 0 )
					{
						m_BlastMainMenuController.WinnerCount++;
						winner.isNew = true;
					}
				}
			}
			
			// The featured winner is checked on its own, so it can add to the count even when the
			// jackpot list is null.
			if(winnerDataService.FeaturedWinner != null && m_BlastMainMenuController.RecentWinnerTimeStamp.CompareTo(winnerDataService.FeaturedWinner.timeWon) <= 0 )
			{
				m_BlastMainMenuController.WinnerCount++;
				winnerDataService.FeaturedWinner.isNew = true;
			}
			
			m_BlastMainMenuController.UpdateWinnerButtonNotification();
			
			CheckForComplete();
		}

		private void HandleWinnersDataServiceFailure (object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			if(m_HasFailed)
			{
				return;
			}
			
			m_BlastMainMenuController.UpdateWinnerButtonNotification();
			
			m_HasFailed = true;

			CompleteCommand();
		}
		
		private void CheckForComplete()
		{
			if(m_HasCheckedWinners && m_HasCheckedJackpots)
			{
				CompleteCommand();
			}
		}
		
		protected override void DisposeSelf ()
		{
			// Disposes the timestamp loader if the command is torn down before that loader has
			// finished.
			if(m_LoadWinnersDataCommand != null)
			{
				m_LoadWinnersDataCommand.Dispose();
				m_LoadWinnersDataCommand = null;
			}
			
			m_BlastMainMenuController = null;

			base.DisposeSelf ();
		}
	}
}
