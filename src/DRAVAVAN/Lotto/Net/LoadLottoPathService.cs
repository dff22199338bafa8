/*
 * Loads the lotto path for the user, optionally for a specific set item or schedule, and parses it
 * into LoadLottoPathData. On success, partial-win data is merged into the pending local user data.
 * An IWE error code returns true with HadIWEError set.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class LoadLottoPathService : BaseLotto20Service
	{
		public LoadLottoPathSRVO LoadLottoPathData;
		
		public LoadLottoPathService(string _gmt, string _email, int pathGameSetItemId = 0, int pathGameScheduleId = 0) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.1/lotto/load-lotto-path";
			
			AddParam("email", _email);
			AddParam("device", "android");

			// The set item id wins over the schedule id: (5, 7) sends only pathGameSetItemId 5,
			// and (0, 7) sends pathGameScheduleId 7. Zero or negative values send neither.
			if(pathGameSetItemId > 0)
			{
				AddParam("pathGameSetItemId", pathGameSetItemId);
			}
			else if (pathGameScheduleId > 0)
			{
				AddParam("pathGameScheduleId", pathGameScheduleId);
			}
		}

		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			LoadLottoPathData = new LoadLottoPathSRVO();
			if( DeserializeVO(LoadLottoPathData, _data, false, true) )
			{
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
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
	}
}
