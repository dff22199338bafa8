/*
 * Plays a lotto card on a path game item. It sends the primary and optional secondary picks as
 * comma-separated numbers, along with the item id and email, and keeps the parsed reply in
 * PlayLottoCardResponse.
 */
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class PlayLottoCardService : BaseLotto20Service
	{
		public PlayLottoCardSRVO PlayLottoCardResponse;
		public PlayLottoCardService(String _uuid, String _email, List<LottoNumberVO> _lottoCardPicks, Int32 _pathGameSetItemId, List<LottoNumberVO> _secondaryLottoCardPicks) : base(_uuid)
		{
			URL = AppContent.Instance.Environment + "api/1.0/lotto/play-lotto-card";
			
			string str = string.Empty;
			
			for( int n = 0; n < _lottoCardPicks.Count ; n++)
			{
				// Picks with numbers 4, 9 and 22 become "4,9,22," here and "4,9,22" once the last
				// comma is cut.
				str += _lottoCardPicks[n].Number + ",";
			}
			
			//cuts off the last comma
			str = str.Substring(0,str.Length-1);

			string str2 = string.Empty;
			// With no secondary picks, str2 stays empty and secondaryPicks is still sent.
			if(_secondaryLottoCardPicks != null)
			{
				for( int n = 0; n < _secondaryLottoCardPicks.Count ; n++)
				{
					str2 += _secondaryLottoCardPicks[n].Number + ",";
				}
				
				//cuts off the last comma
				str2 = str2.Substring(0,str2.Length-1);
			}
			
			AddParam("lottoCardPicks", str);
			AddParam("pathGameSetItemId", _pathGameSetItemId);
			AddParam("secondaryPicks", str2);
			AddParam("email", _email);
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			// Recreated on each validation; success depends only on the parse.
			PlayLottoCardResponse = new PlayLottoCardSRVO();
			
			if( DeserializeVO(PlayLottoCardResponse, _data, false, true) )
			{
				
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
