/*
 * Loads a user who signs in through Facebook, optionally confirming an email, naming the user and
 * linking an earlier session or email. On success the returned user becomes the app's current user
 * and its ShouldValidateAuth flag is copied into a public field. Recognised-user, email-exists,
 * account-suggestion and merge error codes are accepted as handled outcomes with IsValidResponse
 * cleared.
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
	public class LoadFacebookUserDataService : BaseLotto20Service
	{
		public UserDataSRVO ServerResponseVO;
		/// <summary>
		/// Set only on a successful parse; otherwise it stays false.
		/// </summary>
		public Boolean ShouldValidateAuth;
		public LoadFacebookUserDataService(String _gmt, String _email, String _fbBusinessToken,  String _fullName=null, String _confirmedEmail=null, String _oldUUID=null, String _oldEmail=null, Boolean _mergeAccounts=false) : base(_gmt)
		{
			URL = AppContent.Instance.Environment + "api/1.0/auth/load-facebook-user";
			
			//for tying original session to email session
			if(_oldUUID != null && _oldUUID != _gmt)
			{
				AddParam("previousGmt", _oldUUID);				
			}
			// Sent only when the old email is non-null and differs, so passing the current email
			// again adds nothing.
			if(_oldEmail != null && _oldEmail != _email)
			{
				AddParam("previousEmail", _oldEmail);
			}
			
			if(_fbBusinessToken != null)
			{
				AddParam("fbBusinessId", _fbBusinessToken);
			}
			
			//these are for fb confirm
			if(_confirmedEmail != null)
			{
				AddParam("confirmedEmail", _confirmedEmail);
			}
			
			if(_fullName != null)
			{
				AddParam("fullName", _fullName);
			}
			
			// mergeAccounts and email are sent on every request.
			AddParam("mergeAccounts" , _mergeAccounts);
			
			AddParam("email", _email);
		}

		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			ServerResponseVO = new UserDataSRVO();
			if( DeserializeVO(ServerResponseVO, _data, false, true) )
			{
				AppContent.Instance.UserData = ServerResponseVO.User;
				// Copied right after UserData is assigned, from the same user object.
				ShouldValidateAuth =  ServerResponseVO.User.ShouldValidateAuth;
				return true;
			}
			else if( ServerResponseVO.ErrorCode == ServerConstants.IL_20_USER_RECOGNIZED || ServerResponseVO.ErrorCode == ServerConstants.IL_20_EMAIL_ACCOUNT_EXISTS || ServerResponseVO.ErrorCode == ServerConstants.IL_20_EMAIL_ACCOUNT_EXISTS_20 || ServerResponseVO.ErrorCode == ServerConstants.IL_20_SILVER_EMAIL_ACCOUNT_EXISTS)
			{
				IsValidResponse = false;
				return true;
			}
			else if (ServerResponseVO.ErrorCode == ServerConstants.IL_20_ACCOUNT_SUGGESTION)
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
