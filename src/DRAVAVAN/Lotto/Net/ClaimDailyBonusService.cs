/*
 * Claims the daily bonus for the user named by email on a versioned endpoint and keeps the parsed
 * reward in DailyRewardVO.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class ClaimDailyBonusService : BaseLotto20Service
	{
		public ClaimDailyBonusSRVO DailyRewardVO;
		
		public ClaimDailyBonusService(string _gmt, string _email) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.0/user/claim-daily-bonus";
			
			AddParam("email", _email);
		}

		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			// Recreated for each response; the caller reads it after validation returns true.
			DailyRewardVO = new ClaimDailyBonusSRVO();
			if( DeserializeVO(DailyRewardVO, _data, false, true) )
			{
				return true;
			}
			
			return false;
		}
	}
}
