/*
 * Loads or registers an email-based user, optionally linking a previous session and email. On
 * success it stores the returned user as the app's current user data. Several account-conflict
 * codes are accepted as handled outcomes with IsValidResponse cleared.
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
	public class LoadEmailUserDataService : BaseLotto20Service
	{
		public UserDataSRVO ServerResponseVO;

		public LoadEmailUserDataService(string _gmt, string _email, string _fullName=null, Boolean _fullRegistered=false, string _oldUUID=null, string _oldEmail=null, Boolean _mergeAccounts=false, Boolean _autoLogin=false ) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.0/auth/load-email-user";
			
			// A previous id is sent only when it exists and differs from the current one; passing
			// the same value as _gmt sends nothing.
			if(_oldUUID != null && _oldUUID != _gmt)
			{
				AddParam("previousGmt", _oldUUID);				
			}
			if(_oldEmail != null && _oldEmail != _email)
			{
				AddParam("previousEmail", _oldEmail);
			}
			if(_fullName != null)
			{
				AddParam("fullName", _fullName);
			}
			// The three flags are always sent, false when not given.
			AddParam("mergeAccounts" , _mergeAccounts);
			AddParam("fullRegistered" , _fullRegistered);
			AddParam("autoLogin" , _autoLogin);
			
			AddParam("email", _email);
			
		}

		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			ServerResponseVO = new UserDataSRVO();
			if( DeserializeVO(ServerResponseVO, _data, false, true) )
			{
				AppContent.Instance.UserData = ServerResponseVO.User;
				return true;
			}
			else if( ServerResponseVO.ErrorCode == ServerConstants.IL_20_EMAIL_ACCOUNT_EXISTS || ServerResponseVO.ErrorCode == ServerConstants.IL_20_EMAIL_ACCOUNT_EXISTS_20 || ServerResponseVO.ErrorCode == ServerConstants.IL_20_SILVER_EMAIL_ACCOUNT_EXISTS)
			{
				IsValidResponse = false;
				return true;
			}
			else if (ServerResponseVO.ErrorCode == ServerConstants.IL_20_ACCOUNT_MERGE)
			{
				IsValidResponse = false;
				return true;
			}
			
			return false;
		}
	}
}
