/*
 * Loads a guest user keyed only by the identifier given to the base. It stores the returned user
 * as the current user data and copies its ShouldValidateAuth flag.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using UnityEngine;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class LoadGuestUserDataService : BaseLotto20Service
	{
		public UserDataSRVO ServerResponseVO;
		public Boolean ShouldValidateAuth;

		public LoadGuestUserDataService(String _gmt) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.0/auth/load-guest-user";
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			ServerResponseVO = new UserDataSRVO();
			
			if( DeserializeVO(ServerResponseVO, _data, false, true) )
			{
				// Nothing is stored when the parse fails, so the earlier user data stays in place.
				AppContent.Instance.UserData = ServerResponseVO.User;
				ShouldValidateAuth =  ServerResponseVO.User.ShouldValidateAuth;
				return true;
			}
			return false;
		}
	}
}
