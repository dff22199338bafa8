/*
 * Fetches the user's token balance and copies it into Tokens.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class LoadUserTokenBalanceService : BaseLotto20Service
	{
		public int Tokens;
		
		public LoadUserTokenBalanceService(string _uuid, string _email) : base(_uuid)
		{
			URL = AppContent.Instance.Environment + "loadusertokenbalance";
			
			AddParam("email", _email);
			// The same identifier goes to the base and is also sent explicitly as uuid.
			AddParam("uuid", _uuid);
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			LoadUserTokenBalanceSRVO serverResponseVO = new LoadUserTokenBalanceSRVO();
			if( DeserializeVO(serverResponseVO, _data, false, true) )
			{
				// Tokens keeps its default of 0 until a parse succeeds.
				Tokens = serverResponseVO.Tokens;
				return true;
			}
			return false;
		}
	}
}
