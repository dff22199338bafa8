/*
 * Checks the player's lotto path state and keeps the parsed reply in CheckLottoPathVO.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.LottoBlast.Net
{
	public class CheckLottoPathService : BaseLotto20Service
	{
		public CheckLottoPathSRVO CheckLottoPathVO;
		
		public CheckLottoPathService(string _gmt) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.0/lotto/check-lotto-path";
		}

		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			CheckLottoPathVO = new CheckLottoPathSRVO();
			if( DeserializeVO(CheckLottoPathVO, _data, false, true) )
			{
				// As in the path loading services, the pending partial-win data is replaced only
				// when the reply carries one; a null leaves the previous value.
				AppContent.Instance.PendingLocalLoadUserData.PartialWinData = CheckLottoPathVO.PartialWinData != null ? CheckLottoPathVO.PartialWinData : AppContent.Instance.PendingLocalLoadUserData.PartialWinData;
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
