/*
 * Plays one lotto draw for the enabled tickets. The constructor collects their ids, a
 * tripler-boost index, the jackpot, theme and free-spin flag, and optional cheat and tutorial
 * codes. ValidateResponseData copies the draw results into public fields. On a valid reply it also
 * writes each active ticket's payout, counts matched numbers into the user's stats, sends one
 * tracking event per ticket and counts the game as played.
 */
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using Altetia.Core;
using Altetia.Net;
using UnityEngine;


namespace DRAVAVAN.Lotto.Net
{
	public class PlayLottoGameService : BaseLottoService
	{
		public List<Int32> WinningNumbers;
		public List<Boolean> WinningBonuses;
		public Int32 CollectionIndex;
		public Int32 XPGained;
		public ServerMessageVO Messages;
		public CurtainPrizeVO CurtainPrize;
		public Int32 TokenBallIndex;
		public Boolean IsBigHit;
		/// <summary>
		/// Set when the server flags the ticketIDs parameter, so the caller can tell this case
		/// apart from other failures.
		/// </summary>
		public bool TicketErrorRetry;
		
		private ThemeInstanceVO m_ThemeInstance;
		/// <summary>
		/// Holds only the tickets enabled at construction, in input order; results and XP are
		/// computed over these.
		/// </summary>
		private List<LottoTicketElement> m_ActiveTickets;
		private bool m_IsFreeSpin;
		private int m_BetPerTicket;
		
		
		public PlayLottoGameService(String _uuid, String _email, LottoTicketElement[] _tickets, ThemeInstanceVO _themeInstance, String _jackpotID, Boolean _isFreeSpin, int _betPerTicket) : base(_uuid,  _email)
		{
			TicketErrorRetry = false;

			URL = AppContent.Instance.Environment + "playlottogame";
			
			string str = string.Empty;
			
			m_ActiveTickets = new List<LottoTicketElement>();
			foreach( LottoTicketElement _ticket in _tickets )
			{
				if( _ticket.IsEnabled )
				{
					str += _ticket.DataVO.ID + ",";
					if( _ticket.IsTriplerBoostEnabled )
					{
						// The index is taken in the full _tickets array, disabled tickets
						// included: with a disabled first ticket and a boosted second, 1 is sent.
						AddParam("boostTriplerTicketID", System.Array.IndexOf(_tickets, _ticket) );
					}
					m_ActiveTickets.Add(_ticket);
				}
			}
			
			//cuts off the last comma
			str = str.Substring(0,str.Length-1);
			
			AddParam("ticketIDs", str);
			AddParam("jackpotID", _jackpotID);
			AddParam("themeID", _themeInstance.Theme.ID);
			AddParam("isFreeSpin", _isFreeSpin);
			// Cheat codes are added only when the environment differs from the fixed URL compared
			// here. At most one is sent, checked in the order five-match, blast, treasure.
			if( AppContent.Instance.Environment != "https://lottoapp.example/" )
			{
				if( AppContent.Instance.CHEAT_TRIGGER_FIVE_MATCH )
				{
					AddParam("cheatCode", "5-matcher");
				}
				else if( AppContent.Instance.CHEAT_TRIGGER_BLAST_MODE )
				{
					AddParam("cheatCode", "blast-win-" + AppContent.Instance.CHEAT_BLAST_MODE_AMOUNT);
				}
				else if( AppContent.Instance.CHEAT_TRIGGER_TREASURE_MATCH )
				{
					AddParam("cheatCode", "collection-item-gained");
				}
			}
			
			// At most one tutorial code is sent; a forced blast ball spin takes precedence over
			// the two ordering tutorials.
			if(AppContent.Instance.PendingLocalLoadUserData.ShouldForceBlastBallSpin)
			{
				AddParam("tutorialCode", "blast-ball-spin");	
			}
			else if(AppContent.Instance.TutorialManager.ShouldForce2InOrder)
			{
				AddParam("tutorialCode", "double-2-in-order");
			}
			else if(AppContent.Instance.TutorialManager.ShouldForce2OutOfOrder)
			{
				AddParam("tutorialCode", "2-out-of-order");
			}
			 
			
			m_ThemeInstance = _themeInstance;
			m_IsFreeSpin = _isFreeSpin;
			m_BetPerTicket = _betPerTicket;
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			PlayLottoGameSRVO serverResponseVO = new PlayLottoGameSRVO();
			if( DeserializeVO(serverResponseVO, _data, false, true) )
			{
				// The ticketIDs check runs before the validity check, so this case still sets
				// TicketErrorRetry.
				if(HasInvalidMessageKey("ticketIDs"))
				{
					TicketErrorRetry = true;
					return false;
				}
				
				if(!IsValidResponse)
				{
					return false;
				}
				
				WinningNumbers = serverResponseVO.WinningNumbers;
				WinningBonuses = serverResponseVO.BlastBalls;
				CollectionIndex = serverResponseVO.CollectionIndex;
				
				// XP is the bet times the number of active tickets: 10 per ticket over 3 tickets
				// gives 30. A free spin gives 0.
				if(!m_IsFreeSpin)
				{
					XPGained = m_BetPerTicket * m_ActiveTickets.Count;
				}
				else
				{
					XPGained = 0;
				}
				
				Messages = serverResponseVO.Messages;
				CurtainPrize = serverResponseVO.CurtainPrize;
				TokenBallIndex = serverResponseVO.TokenBallIndex;
				IsBigHit = serverResponseVO.IsBigHit;
				

				for( int s = 0 ; s < m_ActiveTickets.Count ; s++ )
				{
					LottoTicketElement _ticket = m_ActiveTickets[s];
					// Payouts are looked up by ticket id, so each active ticket's id is expected
					// in PayoutLookup.
					_ticket.PayoutVO = serverResponseVO.PayoutLookup[_ticket.DataVO.ID];
					
					int matchCount = 0;
					for( int i = 0 ; i < _ticket.PayoutVO.Matches.Count ; i++ )
					{
						if(_ticket.PayoutVO.Matches[i])
						{
							AppContent.Instance.UserData.NumbersMatched  ++;
							matchCount++;
						}
					}
					
					Dictionary<string, object> dataValues = new Dictionary<string, object>();
					dataValues.Add("Matches", matchCount.ToString());
					AppContent.Instance.TrackingManager.TrackEvent("GP_Match", dataValues , TrackingConstants.SDK_LOTTO_SET);
				}
				
				// Incremented once per played game, after every ticket's matches have been
				// counted.
				AppContent.Instance.UserData.GamesPlayed ++;

				
				return true;
			}
			return false;
		}
	}
}
