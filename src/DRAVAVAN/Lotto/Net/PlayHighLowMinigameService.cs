/*
 * Plays one round of the high-low minigame with the player's pick, bet and double choice. From a
 * valid reply it copies the suit index, payout, video offer bet and final payout.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;

namespace DRAVAVAN.Lotto.Net
{
	public class PlayHighLowMinigameService : BaseLottoService
	{
		public int SuitIndex;
		public int Payout;
		public int VideoOfferBet;
		public int FinalPayout;
		
		private int m_Bet;
		private int m_Index;
		private bool m_IsDouble;
		
		public PlayHighLowMinigameService(string _uuid, string _email, bool _isDouble, int _index, int _bet, int _videoOfferBet = -1) : base(_uuid, _email)
		{
			URL = AppContent.Instance.Environment + "playhighlowminigame";
			AddParam("userPick", _index);
			AddParam("userBet", _bet);
			AddParam("isDouble", _isDouble);
			m_Bet = _bet;
			m_IsDouble = _isDouble;
			m_Index = _index;
			// Only a positive video offer bet is sent; the default of -1 leaves the parameter out.
			if(_videoOfferBet > 0)
			{
				AddParam("videoOfferBet", _videoOfferBet);
			}
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			PlayHighLowMinigameSRVO serverResponseVO = new PlayHighLowMinigameSRVO();
			// All four result fields keep their previous values unless the parse succeeds and the
			// response is valid.
			if( DeserializeVO(serverResponseVO, _data, false, true) && IsValidResponse )
			{
				SuitIndex = serverResponseVO.SuitIndex;
				Payout = serverResponseVO.Payout;
				VideoOfferBet = serverResponseVO.VideoOfferBet;
				FinalPayout = serverResponseVO.FinalPayout;
				return true;
			}
			
			return false;
		}
	}
}
