/*
 * Wraps the Facebook Unity SDK in a lazily created singleton and turns each SDK callback into a
 * pair of success and failure events. Init calls FB.Init with a 30-second timeout timer and up to
 * three attempts, then activates the app and raises OnInitSuccess. Most public requests call
 * CheckInit first, which throws until the SDK is initialized, so callers should wait for
 * OnInitSuccess. InitialLogin logs in, then fetches /me/permissions and logs in again until the
 * email and public profile permissions are granted. Permission, user info, friends and request
 * results are deserialized into the shared m_PlayerUser, and later permission checks read them
 * from there.
 */
using DRAVAVAN.Lotto.Data;
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Altetia.Core;
using Altetia.DelayedExecution;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookManager : KAbstractDisposable
	{
		/// <summary>
		/// Seconds to wait for InitCallback before HandleFacebookInitTimeout shows a fatal error.
		/// </summary>
		private const float FACEBOOK_INIT_TIMEOUT = 30;
		/// <summary>
		/// Number of failed init callbacks allowed: with 3, the first and second failures re-run
		/// Initialize and the third shows a fatal error.
		/// </summary>
		private const int FACEBOOK_RETRY_AMOUNT = 3;
		
		/// <summary>
		/// Created on the first read of Instance; DisposeSelf clears it, so the next read builds a
		/// new manager.
		/// </summary>
		private static FacebookManager sz_instance;
		public static FacebookManager Instance
		{
			get
			{
				if(sz_instance == null)
				{
					sz_instance = new FacebookManager();
				}
				return sz_instance;
			}
		}

		//DATA
		private string[] m_InitialLoginScope;
		private string m_LaunchURL;
		/// <summary>
		/// Set by InitialLogin and read when HandleUserInfoComplete loads the player's picture, so
		/// both stay 0 until InitialLogin has run.
		/// </summary>
		private int m_ProfilePicWidth;
		private int m_ProfilePicHeight;

		/// <summary>
		/// Filled by HandleGetDeepLink before OnDeepLinkSuccess is raised.
		/// </summary>
		public string LaunchURL
		{
			get
			{
				return m_LaunchURL;
			}
			set
			{
				m_LaunchURL = value;
			}
		}

		public event EventHandler<FacebookEventArgs> OnInitSuccess;
		public event EventHandler<FacebookEventArgs> OnInitialLoginSuccess;
		public event EventHandler<FacebookEventArgs> OnInitialLoginFailure;

		public event EventHandler<FacebookEventArgs> OnDeepLinkSuccess;
		public event EventHandler<FacebookEventArgs> OnDeepLinkFailure;

		public event EventHandler<FacebookEventArgs> OnUserInfoSuccess;
		public event EventHandler<FacebookEventArgs> OnUserInfoFailure;

		public event EventHandler<FacebookEventArgs> OnAppFriendsSuccess;
		public event EventHandler<FacebookEventArgs> OnAppFriendsFailure;

		public event EventHandler<FacebookEventArgs> OnAppInvitableFriendsSuccess;
		public event EventHandler<FacebookEventArgs> OnAppInvitableFriendsFailure;

		public event EventHandler<FacebookEventArgs> OnInviteFriendsSuccess;
		public event EventHandler<FacebookEventArgs> OnInviteFriendsFailure;

		public event EventHandler<FacebookEventArgs> OnReadRequestsSuccess;
		public event EventHandler<FacebookEventArgs> OnReadRequestsFailure;

		/// <summary>
		/// One record shared by every request: permissions, user info, friends and read requests
		/// are all written into it, and Logout replaces it with an empty one.
		/// </summary>
		private FacebookUserVO m_PlayerUser;
		public FacebookUserVO PlayerUser
		{
			get
			{
				return m_PlayerUser;
			}
		}

		/// <summary>
		/// Exists only while an FB.Init attempt is pending; both InitCallback and the timeout
		/// dispose it and set it to null.
		/// </summary>
		private UpdateHandle m_UpdateHandle;
		/// <summary>
		/// Failed init callbacks since the last public Init call.
		/// </summary>
		private int m_Try;

		public FacebookManager ()
		{
			m_PlayerUser = new FacebookUserVO();
		}

		/// <summary>
		/// Resets the counter so each public Init gets the full retry budget; internal retries call
		/// Initialize directly and keep the count.
		/// </summary>
		public void Init()
		{
			Debug.LogWarning("[Facebook Manager] - Init " + FB.GraphApiVersion);
			m_Try = 0;
			Initialize();
		}

		private void Initialize()
		{
			Debug.LogWarning("[Facebook Manager] - Initialize");
			
			if(!FB.IsInitialized)
			{
				// The timer is armed before FB.Init, so the handle InitCallback disposes belongs
				// to this attempt.
				m_UpdateHandle = UpdateHandle.Create("Facebook Init Timeout");
				m_UpdateHandle.CallLaterSeconds(FACEBOOK_INIT_TIMEOUT, HandleFacebookInitTimeout);
				FB.Init(InitCallback, null);
			}
			else
			{
				// With the SDK already initialized, no timer is needed and OnInitSuccess is still
				// raised for the current subscribers.
				CompleteInitialization();
			}
		}

		public void Logout()
		{
			Debug.LogWarning("[Facebook Manager] - Logout");
			
			// Throws before FB.LogOut if the SDK is not initialized.
			CheckInit();
			
			FB.LogOut();
			// Disposing destroys the old user's picture and clears its events; the fresh record
			// has no permissions, so DoesUserHavePermission returns false until they are fetched
			// again.
			m_PlayerUser.Dispose();
			m_PlayerUser = new FacebookUserVO();
		}

		#region INIT
		private void InitCallback()
		{
			Debug.LogWarning("[Facebook Manager] - Init Callback");
			
			// A callback arrived, so the pending timeout is cancelled before its outcome is
			// checked.
			m_UpdateHandle.Dispose();
			m_UpdateHandle = null;
			
			if(FB.IsInitialized)
			{
				CompleteInitialization();
			}
			else
			{
				// Example: on the third failed callback m_Try goes from 2 to 3, which reaches
				// FACEBOOK_RETRY_AMOUNT and shows the fatal error instead of retrying.
				m_Try++;
				if(m_Try >= FACEBOOK_RETRY_AMOUNT)
				{
					AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("Oops", false).AddMessage("Sorry, something went wrong. Please restart and try again.", false), null, null, "InitFacebookCommand - Tries exceeded Retry Amount");
				}
				else
				{
					Initialize();
				}
			}
		}
		
		private void CompleteInitialization()
		{
			Debug.LogWarning("[Facebook Manager] - Complete Initialization");
			
			//MOBILE ONLY
			FB.ActivateApp();
			
			OnInitSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
		}
		
		/// <summary>
		/// Runs if FB.Init has not called back within FACEBOOK_INIT_TIMEOUT seconds; it shows the
		/// same fatal message as running out of retries, but with its own reason string.
		/// </summary>
		private void HandleFacebookInitTimeout()
		{
			Debug.LogWarning("[Facebook Manager] - Handle Facebook Init Timeout");
			
			m_UpdateHandle.Dispose();
			m_UpdateHandle = null;
			
			AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("Oops", false).AddMessage("Sorry, something went wrong. Please restart and try again.", false), null, null, "InitFacebookCommand - HandleFacebookInitTimeout");

		}
		
		private void HandleFBHideUnity(bool _isUnityShown)
		{
			Debug.Log("FB HIDE UNITY " + _isUnityShown);
		}
		#endregion INIT

		#region COMMON
		/// <summary>
		/// Guard used by most public requests; it throws rather than letting an SDK call run before
		/// initialization.
		/// </summary>
		private void CheckInit()
		{
			Debug.LogWarning("[Facebook Manager] - Check Init");
			if(FB.IsInitialized == false)
			{
				throw new Exception("Facebook Manager is not initialized. You must call Init first and listen for OnInitSuccess");
			}
		}
		#endregion COMMON

		#region INVITE FRIENDS
		/// <summary>
		/// Passes null recipients, so the SDK request dialog leaves the choice of friends to the
		/// user.
		/// </summary>
		public void InviteFriends(string _title, string _message, string _data = null)
		{
			InviteFriends(_title, _message, null, _data);
		}

		public void InviteFriends(string title, string message, string[] to, string data = null)
		{
			CheckInit();
			
			// Completion logs the raw result and raises OnInviteFriendsSuccess or
			// OnInviteFriendsFailure.
			FB.AppRequest(
				message: message,
				to: to,
				filters: null,
				excludeIds: null,
				maxRecipients: 0,
				data: data,
				title: title,
				callback: HandleInviteFriendsComplete);
			
		}

		private void HandleInviteFriendsComplete(IAppRequestResult _result)
		{
			Debug.Log("HandleInviteFriendsComplete result: "+_result.RawResult);
			HandleAppRequestComplete(_result);
		}
		
		/// <summary>
		/// Only Error is checked, so any result without an error raises OnInviteFriendsSuccess.
		/// </summary>
		private void HandleAppRequestComplete(IAppRequestResult _result)
		{
			Debug.Log("FB INVITE FRIENDS " + _result.RawResult + " Error: " + _result.Error);
			if(_result.Error != null)
			{
				OnInviteFriendsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			else
			{
				OnInviteFriendsSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
			}
		}

		/// <summary>
		/// The outcome goes straight to the caller's callback; no manager event is raised for
		/// gifts.
		/// </summary>
		public void GiftFriend(string title, string message, string objectID, string[] to, string data = null, FacebookDelegate<IAppRequestResult> callback = null)
		{
			FB.AppRequest(
				message: message,
				actionType: OGActionType.SEND,
				objectId: objectID,
				to: to,
				data: data,
				title: title,
				callback: callback
				);

		}
		
		/// <summary>
		/// Looks up a Graph object by id and only logs the result; nothing is stored or raised.
		/// </summary>
		public void GetObjects(string objectId)
		{
			FB.API("/" + objectId, HttpMethod.GET, (IGraphResult r) => { Debug.LogError("OBJECTS RESULT: " + r.RawResult + " ERROR: " + r.Error); });
		}

		#endregion INVITE FRIENDS

		#region LOGIN
		/// <summary>
		/// The scope and picture size are stored before CheckInit, so they are kept even when
		/// CheckInit throws.
		/// </summary>
		public void InitialLogin(string[] _initialLoginScope, int _profilePicWidth, int _profilePicHeight)
		{
			Debug.LogWarning("[Facebook Manager] - Initial Login " + Utilities.ToCommaSeparateList(_initialLoginScope));
			
			m_InitialLoginScope = _initialLoginScope;
			m_ProfilePicWidth = _profilePicWidth;
			m_ProfilePicHeight = _profilePicHeight;
			
			CheckInit();
			
			// An existing session skips the login dialog and goes straight to the permission
			// check.
			if (FB.IsLoggedIn == true)
			{
				Debug.Log("FB ALREADY LOGGED IN");
				ContinueInitialLogin();
			}
			else
			{
				Debug.Log("FB LOGIN");
				
				FB.LogInWithReadPermissions(_initialLoginScope, HandleInitialLoginResult);
			}
		}
		
		/// <summary>
		/// There are three outcomes: an SDK error, a result without an active session
		/// (USER_NOT_LOGGED_IN), or a session that continues to the permission check.
		/// </summary>
		private void HandleInitialLoginResult(ILoginResult _result)
		{
			Debug.LogWarning("[Facebook Manager] - Handle Initial Login Result");
			
			Debug.Log("FB LOGIN RESULT " + _result.RawResult + " Error: " + _result.Error + " Is Logged In?: " + FB.IsLoggedIn);
			
			//ERROR
			if(_result.Error != null)
			{
				OnInitialLoginFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			//MISSING SOME DATA
			else if(FB.IsLoggedIn == false)
			{
				OnInitialLoginFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.USER_NOT_LOGGED_IN));
			}
			//SUCCESS
			else
			{
				ContinueInitialLogin();
			}
		}
		
		private void ContinueInitialLogin()
		{
			Debug.LogWarning("[Facebook Manager] - Continue Initial Login");
			// Granted permissions are read from the Graph API because a login can succeed while
			// the user declines some of them.
			FB.API("/me/permissions", HttpMethod.GET, HandlePermissionsCompleteFromInitialLogin);
		}
		
		private void HandlePermissionsCompleteFromInitialLogin(IGraphResult _result)
		{
			Debug.LogWarning("[Facebook Manager] - Handle PermissionsCompleteFromInitialLogin");
			
			Debug.Log("FB PERMISSIONS RESULT " + _result.RawResult + " Error " + _result.Error);


			if(_result.Error != null)
			{
				OnInitialLoginFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			else
			{
				// Stored in UserPermissions so DoesUserHavePermission, RequestUserInfo and
				// RequestAppFriends can read it later.
				m_PlayerUser.UserPermissions.Serialization.DeserializeFromJSONString(_result.RawResult);

				// If either permission is missing, the login is asked for again with the same
				// scope, and its result comes back through HandleInitialLoginResult; the cycle
				// ends on success, an error or a lost session.
				if(m_PlayerUser.UserPermissions.Permissions != null && DoesUserHavePermission(FacebookConstants.PERMISSION_EMAIL) && DoesUserHavePermission(FacebookConstants.PERMISSION_PUBLIC_PROFILE))
				{
					OnInitialLoginSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
				}
				else
				{
					FB.LogInWithReadPermissions(m_InitialLoginScope, HandleInitialLoginResult);
				}
			}
		}
		#endregion LOGIN

		#region DEEPLINK
		public void RequestDeepLink()
		{
			Debug.LogWarning("[Facebook Manager] - Request Deeplink");

			CheckInit();
			FB.GetAppLink(HandleGetDeepLink);
		}
		
		private void HandleGetDeepLink(IAppLinkResult _result)
		{
			Debug.LogWarning("[Facebook Manager] - Handle Get Deeplink");
			if (_result.Error != null)
			{
				OnDeepLinkFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			else
			{
				// Stored before the event is raised so handlers can read LaunchURL.
				m_LaunchURL = _result.Url;
				OnDeepLinkSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
			}
		}

		#endregion DEEPLINK

		#region USER INFO
		/// <summary>
		/// Both permissions are checked against the cached list from the initial login; if either
		/// is missing, the request fails with INSUFFICIENT_PERMISSIONS and no network call is made.
		/// </summary>
		public void RequestUserInfo()
		{
			Debug.LogWarning("[Facebook Manager] - Request User Info");
			
			CheckInit();

			Debug.Log("FacebookConstants.PERMISSION_EMAIL: " + DoesUserHavePermission(FacebookConstants.PERMISSION_EMAIL));
			Debug.Log("FacebookConstants.PERMISSION_PUBLIC_PROFILE: " + DoesUserHavePermission(FacebookConstants.PERMISSION_PUBLIC_PROFILE));
			
			if(DoesUserHavePermission(FacebookConstants.PERMISSION_EMAIL) == false)
			{
				OnUserInfoFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.INSUFFICIENT_PERMISSIONS));
			}
			else if(DoesUserHavePermission(FacebookConstants.PERMISSION_PUBLIC_PROFILE) == false)
			{
				OnUserInfoFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.INSUFFICIENT_PERMISSIONS));
			}
			else
			{
				// These fields match the keys that FacebookUserVO.DeserializeProperties reads.
				FB.API("/me?fields=id,email,token_for_business,first_name,last_name", HttpMethod.GET, HandleUserInfoComplete);
			}
		}
		
		/// <summary>
		/// Success here does not raise OnUserInfoSuccess; it starts the profile picture load, and
		/// the result of that load decides which user-info event is raised.
		/// </summary>
		private void HandleUserInfoComplete(IGraphResult _result)
		{
			Debug.LogWarning("[Facebook Manager] - Handle User Info Complete");
			
			Debug.Log("USER INFO RESULT " + _result.RawResult + " Error " + _result.Error);
			//ERROR
			if(_result.Error != null)
			{
				OnUserInfoFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			//MISSING SOME DATA
			else if(FB.IsLoggedIn == false)
			{
				OnUserInfoFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.USER_NOT_LOGGED_IN));
			}
			//SUCCESS
			else
			{
				m_PlayerUser.Serialization.DeserializeFromJSONString(_result.RawResult);
				// Both handlers are attached before the load starts, and each handler detaches
				// both, so a single outcome ends the subscription.
				m_PlayerUser.OnProfilePictureLoadedFailure += HandleOnPlayerProfilePictureLoadedFailure;
				m_PlayerUser.OnProfilePictureLoadedSuccess += HandleOnPlayerProfilePictureLoadedSuccess;
				m_PlayerUser.LoadUserProfilePicture(m_ProfilePicWidth, m_ProfilePicHeight);
			}
		}
		
		private void HandleOnPlayerProfilePictureLoadedSuccess(object _sender, FacebookEventArgs _e)
		{
			Debug.LogWarning("[Facebook Manager] - Handle On Player Profile Picture Loaded Success");
			
			m_PlayerUser.OnProfilePictureLoadedFailure -= HandleOnPlayerProfilePictureLoadedFailure;
			m_PlayerUser.OnProfilePictureLoadedSuccess -= HandleOnPlayerProfilePictureLoadedSuccess;
			Debug.Log("User Profile Picture Success");
			
			// Forwards the picture's event args, which carry the OK code.
			OnUserInfoSuccess.Dispatch(this, _e);
		}
		
		private void HandleOnPlayerProfilePictureLoadedFailure(object _sender, FacebookEventArgs _e)
		{
			Debug.LogWarning("[Facebook Manager] - Handle On Player Proile Picture Loaded Failure");
			
			m_PlayerUser.OnProfilePictureLoadedFailure -= HandleOnPlayerProfilePictureLoadedFailure;
			m_PlayerUser.OnProfilePictureLoadedSuccess -= HandleOnPlayerProfilePictureLoadedSuccess;
			Debug.Log("User Profile Picture Failure");
			
			OnUserInfoFailure.Dispatch(this, _e);
		}
		#endregion USER INFO


		#region PROFILE
		/// <summary>
		/// Example: user id "123" at 100 by 100 requests "/123/picture?width=100&amp;height=100";
		/// the result goes to that user's HandleUserProfilePictureComplete, which stores the
		/// texture.
		/// </summary>
		public void LoadUserProfilePicture(FacebookUserVO _user, int _profilePicWidth, int _profilePicHeight)
		{
			Debug.LogWarning("[Facebook Manager] - Load user Profile Picture");
			
			CheckInit();
			
			Debug.Log("Loading User Profile for user with id " + _user.ID);
			FB.API("/" + _user.ID + "/picture?width=" + _profilePicWidth + "&height=" + _profilePicHeight, HttpMethod.GET, _user.HandleUserProfilePictureComplete);
		}
		#endregion PROFILE

		#region READ REQUESTS
		public void ReadAllRequests()
		{
			Debug.LogWarning("[Facebook Manager] - Read All Requests");
			
			CheckInit();
			
			// On success the result is deserialized into PlayerUser.ReadRequests before
			// OnReadRequestsSuccess is raised.
			FB.API("/me/apprequests?fields=id,application,to,from,data,message,action_type,object,created_time", HttpMethod.GET, ReadAllRequestsCallback);
		}
		
		private void ReadAllRequestsCallback(IGraphResult _result)
		{
			Debug.LogWarning("[Facebook Manager] - Read All Requests Callback");
			
			Debug.Log("All read requests " + _result.RawResult + " RESULT ERROR: " + _result.Error);
			if(_result.Error != null)
			{
				OnReadRequestsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			else
			{
				m_PlayerUser.ReadRequests.Serialization.DeserializeFromJSONString(_result.RawResult);
				
				OnReadRequestsSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
			}
		}
		
		/// <summary>
		/// Sends a Graph DELETE for the given request id; the caller's callback gets the result and
		/// no manager event is raised.
		/// </summary>
		public void DeleteReadRequest(string requestId, FacebookDelegate<IGraphResult> callback)
		{
			Debug.LogWarning("[Facebook Manager] - Delete Read Request");
			
			FB.API("/" + requestId, HttpMethod.DELETE, callback);
		}
		#endregion READ REQUESTS


		#region PERMISSIONS
		/// <summary>
		/// Every listed permission must be present and granted; the method returns false if
		/// permissions were never fetched. Example: for ["email","user_friends"] with user_friends
		/// declined, it returns false at i = 1. An empty array with permissions loaded returns
		/// true.
		/// </summary>
		public bool DoesUserHavePermissions(string[] _permissions)
		{
			Debug.LogWarning("[Facebook Manager] - Does User Have Permissions " + Utilities.ToCommaSeparateList(_permissions));

			int i;
			int l = _permissions.Length;
			Dictionary<string, FacebookPermissionVO> permissions = m_PlayerUser.UserPermissions.Permissions;
			
			if(permissions == null)
			{
				return false;
			}
			
			for(i = 0; i < l; ++i)
			{
				string permission = _permissions[i];
				if(!permissions.ContainsKey(permission) || !permissions[permission].IsGranted)
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Returns false if permissions were never fetched, if the key is absent, or if the entry
		/// is not granted.
		/// </summary>
		public bool DoesUserHavePermission(string _permission)
		{
			Debug.LogWarning("[Facebook Manager] - Does User Have Permission " + _permission);
			
			Dictionary<string, FacebookPermissionVO> permissions = m_PlayerUser.UserPermissions.Permissions;
			return permissions != null && permissions.ContainsKey(_permission) && permissions[_permission].IsGranted;
		}
		#endregion PERMISSIONS

		#region FRIENDS
		/// <summary>
		/// Requires the user friends permission; the limit goes into the query, so 25 gives
		/// "&amp;limit=25". Results are deserialized into PlayerUser.FacebookFriends.
		/// </summary>
		public void RequestAppFriends(int _limit)
		{
			Debug.LogWarning("[Facebook Manager] - Request App Friends");
			
			CheckInit();
			
			if(DoesUserHavePermission(FacebookConstants.PERMISSION_USER_FRIENDS) == false)
			{
				OnAppFriendsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.INSUFFICIENT_PERMISSIONS));
			}
			else
			{
				FB.API("/me/friends?fields=first_name,last_name&limit=" + _limit, HttpMethod.GET, HandleAppFriendsComplete);
			}
		}
		
		private void HandleAppFriendsComplete(IGraphResult _result)
		{
			Debug.LogWarning("[Facebook Manager] - Handle App Friends Complete");
			
			if(_result.Error != null)
			{
				OnAppFriendsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			//MISSING SOME DATA
			else if(FB.IsLoggedIn == false)
			{
				OnAppFriendsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.USER_NOT_LOGGED_IN));
			}
			//SUCCESS
			else
			{
				m_PlayerUser.FacebookFriends.Serialization.DeserializeFromJSONString(_result.RawResult);
				OnAppFriendsSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
			}
		}

		public void RequestInvitableFriends()
		{
			Debug.LogWarning("[Facebook Manager] - Request Invitable Friends");
			
			CheckInit();
			
			if(DoesUserHavePermission(FacebookConstants.PERMISSION_USER_FRIENDS) == false)
			{
				OnAppFriendsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.INSUFFICIENT_PERMISSIONS));
			}
		}
		#endregion FRIENDS

		#region ANALYTICS

		/// <summary>
		/// Forwards to FB.LogAppEvent with value as the summed value and p as optional event
		/// parameters.
		/// </summary>
		public void TrackEvent(string strEvent, float value, Dictionary<string,object> p = null){
			FB.LogAppEvent(strEvent,value,p);
		}
		#endregion ANALYTICS

		/// <summary>
		/// Stores an invitable-friends Graph result in PlayerUser.InvitableFacebookFriends, using
		/// the same error and login checks as the other friend callbacks.
		/// </summary>
		private void HandleInvitableFriendsComplete(IGraphResult _result)
		{
			Debug.LogWarning("[Facebook Manager] - Handle Invitable Friends Complete");
			
			Debug.Log("RESULT " + _result.RawResult + " Error " + _result.Error);
			
			if(_result.Error != null)
			{
				OnAppInvitableFriendsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			//MISSING SOME DATA
			else if(FB.IsLoggedIn == false)
			{
				OnAppInvitableFriendsFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.USER_NOT_LOGGED_IN));
			}
			//SUCCESS
			else
			{
				m_PlayerUser.InvitableFacebookFriends.Serialization.DeserializeFromJSONString(_result.RawResult);
				OnAppInvitableFriendsSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
			}
		}

		/// <summary>
		/// Clears the singleton so Instance builds a new manager, cancels any pending init timeout
		/// so it cannot fire afterwards, drops the listed event subscribers and disposes the player
		/// record.
		/// </summary>
		protected override void DisposeSelf ()
		{
			Debug.LogWarning("[Facebook Manager] - Dispose Self");

			sz_instance = null;
			
			if(m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			OnInitSuccess = null;
			OnInitialLoginSuccess = null;
			OnInitialLoginFailure = null;

			OnDeepLinkSuccess = null;
			OnDeepLinkFailure = null;

			OnUserInfoFailure = null;
			OnUserInfoSuccess = null;

			if(m_PlayerUser != null)
			{
				m_PlayerUser.Dispose();
				m_PlayerUser = null;
			}
			
			base.DisposeSelf ();
		}

	}
}
