/*
 * Starts a bonus scratch card play for the user and parses the reply into the same path data type
 * used to load the lotto path. A successful reply can update the pending local partial-win data.
 * An IWE error code is treated as a handled outcome and flagged on the data.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class LoadBonusScratchGameService : BaseLotto20Service
	{
		public LoadLottoPathSRVO LoadLottoPathData;
		
		public LoadBonusScratchGameService(string _gmt, string _email, bool _bonusPlay) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.0/user/play-bonus-scratch-card";
			
			AddParam("bonusPlay", _bonusPlay);
			AddParam("email", _email);
			AddParam("device", "android");
		}

		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			LoadLottoPathData = new LoadLottoPathSRVO();
			if( DeserializeVO(LoadLottoPathData, _data, false, true) )
			{
				// The pending partial-win data is overwritten only when the response carries one;
				// a null keeps the earlier value.
				AppContent.Instance.PendingLocalLoadUserData.PartialWinData = LoadLottoPathData.PartialWinData != null ? LoadLottoPathData.PartialWinData : AppContent.Instance.PendingLocalLoadUserData.PartialWinData;
				return true;
			}
			else if(LoadLottoPathData.ErrorCode == ServerConstants.IWE_ERROR)
			{
				LoadLottoPathData.HadIWEError = true;
				return true;
			}
			
			return false;
		}
	}
}
