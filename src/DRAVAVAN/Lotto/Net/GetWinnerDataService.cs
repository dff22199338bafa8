/*
 * Loads the list of winners, optionally only jackpot winners, together with one featured winner,
 * and sorts the list by win time once it is parsed.
 */
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;

namespace DRAVAVAN.Lotto.Net
{
	public class GetWinnerDataService : BaseLottoService
	{
		private List<WinnerDataVO> m_winners;
		private WinnerDataVO m_featuredWinner;
		
		public GetWinnerDataService(string _uuid, string _email, bool getJackpotWinners) : base(_uuid, _email)
		{
			URL = AppContent.Instance.Environment + "winners";
			// Without the flag, no winnerType is sent.
			if(getJackpotWinners)
			{
				AddParam("winnerType","jackpot");
			}
		}

		
		public List<WinnerDataVO> Winners
		{
			get { return m_winners; }
		}
		
		public WinnerDataVO FeaturedWinner
		{
			get { return m_featuredWinner; }
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			WinnersDataSRVO _serverResponseVO = new WinnersDataSRVO();
			
			if( DeserializeVO(_serverResponseVO, _data, false, true)  )
			{
				m_winners = _serverResponseVO.winners;
				m_featuredWinner = _serverResponseVO.featuredWinners;
				SortWinners();
				return true;
			}
			return false;
		}
		
		private void SortWinners()
		{
			// Sorts ascending by timeWon: a winner from an earlier time comes before one from a
			// later time, so the most recent winner is last.
			m_winners.Sort((a, b) => DateTime.Compare(a.timeWon, b.timeWon));
		}
	}
}
