/*
 * Asks the server for the power-prize lotto results on a given date and keeps the parsed cards in
 * a public field for the caller.
 */
using System;
using System.Globalization;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;
using UnityEngine;

namespace DRAVAVAN.Lotto.Net
{
	public class CheckPowerPrizeLottoResultsService : BaseLotto20Service
	{
		/// <summary>
		/// Null until a response has been validated, and rebuilt on every validation.
		/// </summary>
		public LottoPathCardsDataVO PowerPrizeCardsDataVO;

		public CheckPowerPrizeLottoResultsService(string _gmt, DateTime date) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.1/lotto/show-power-prize-lotto-results";
			// Always sent as M/d/yyyy, whatever the device locale.
			AddParam("resultDate", date.ToString("M/d/yyyy", CultureInfo.InvariantCulture));
		}

		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			PowerPrizeCardsDataVO = new  LottoPathCardsDataVO();
			if( DeserializeVO(PowerPrizeCardsDataVO, _data, false, true) )
			{
				return true;
			}
			return false;
		}
	}
}
