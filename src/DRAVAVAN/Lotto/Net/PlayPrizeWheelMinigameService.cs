/*
 * Spins the prize wheel, optionally as a bonus spin, and exposes the winning index, the prize and
 * whether another bonus spin is allowed.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;

namespace DRAVAVAN.Lotto.Net
{
	public class PlayPrizeWheelMinigameService : BaseLottoService
	{
		public int WinningIndex;
		public bool BonusSpinAllowed;
		public PrizeWheelPrizeVO PrizeWheelPrize;
		
		public PlayPrizeWheelMinigameService(string _uuid, string _email, bool bonusSpin=false) : base(_uuid, _email)
		{
			URL = AppContent.Instance.Environment + "playprizewheelminigameservice";
			
			AddParam("bonusSpin", bonusSpin);
			
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			PlayPrizeWheelMinigameSRVO serverResponseVO = new PlayPrizeWheelMinigameSRVO();
			// Fields are copied only when the parse succeeds and the response is valid; otherwise
			// they keep their previous values.
			if( DeserializeVO(serverResponseVO, _data, false, true) && IsValidResponse )
			{
				BonusSpinAllowed = serverResponseVO.BonusSpinAllowed;
				WinningIndex = serverResponseVO.WinningIndex;
				PrizeWheelPrize = serverResponseVO.Prize;
				return true;
			}
			return false;
		}
	}
}
