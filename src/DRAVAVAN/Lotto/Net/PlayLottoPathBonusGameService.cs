/*
 * Plays the bonus game for a path game set item and keeps the parsed reply in ResponseVO.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class PlayLottoPathBonusGameService : BaseLotto20Service
	{
		
		public PlayLottoPathBonusGameSRVO ResponseVO;
		
		public PlayLottoPathBonusGameService(string _gmt, string _email, int _pathGameSetItemId) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.0/lotto/play-bonus-game";
			
			AddParam("pathGameSetItemId", _pathGameSetItemId);
			AddParam("email", _email);
		}


		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			// Recreated for each response; an earlier reply is replaced even when this parse
			// fails.
			ResponseVO = new PlayLottoPathBonusGameSRVO();
			if( DeserializeVO(ResponseVO, _data, false, true) )
			{
				return true;
			}
			
			return false;
		}
	}
}
