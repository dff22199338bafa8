/*
 * Links a Facebook identity to the player's account. The constructor builds the request parameters
 * and ValidateResponseData parses the reply into ServerResponseVO. An account-merge error is
 * accepted as a handled outcome rather than a failure.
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
	public class ConnectFacebookService : BaseLotto20Service
	{
		public ConnectFacebookSRVO ServerResponseVO;
		
		public ConnectFacebookService(string _gmt, string _email, string _facebookID, string _facebookTokenForBusiness, string _fbEmail, int _facebookFriendCount, string _authTicket, bool _shouldMergeAccounts) : base(_gmt)
		{
			
			URL = AppContent.Instance.Environment + "api/1.0/auth/facebook-connect";
			
			//should be added if user logs in with Facebook
			if(_facebookID != null)
			{				
				// These four Facebook fields are added as a group whenever fbId is present; the
				// other three have no null checks of their own.
				AddParam("fbId", _facebookID);
				AddParam("fbBusinessId", _facebookTokenForBusiness);
				AddParam("fbFriendCount", _facebookFriendCount);
				AddParam("fbEmail", _fbEmail);			
			}
			
			if(_authTicket != null)
			{				
				AddParam("authTicket", _authTicket);
			}
			
			// email and mergeAccounts are sent in every case.
			AddParam("email", _email);
			AddParam("mergeAccounts", _shouldMergeAccounts);
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			ServerResponseVO = new ConnectFacebookSRVO();
			if( DeserializeVO(ServerResponseVO, _data, false, true) )
			{
				return true;
			}
			else if (ServerResponseVO.ErrorCode == ServerConstants.IL_20_ACCOUNT_MERGE)
			{
				IsValidResponse = false;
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
