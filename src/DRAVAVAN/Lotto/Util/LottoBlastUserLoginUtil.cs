using System;
using System.Collections.Generic;
using Altetia.Net;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Facebook;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;
using UnityEngine;

namespace DRAVAVAN.Lotto.Util
{
	/// <summary>
	/// The user login flows: first sign-in as guest, with Facebook or with a DRAVAVAN account,
	/// the upgrades of a signed-in user (DRAVAVAN account, Facebook connection), the sign-in of a
	/// returning user and the connection bonuses. Only one flow runs at a time. Each flow ends with
	/// exactly one of OnLoginFlowSuccess, OnLoginFlowMainViewRefresh (a success asked for with
	/// SHOW_MAIN) or OnLoginFlowFailure; the user data is saved to disk before a success is raised.
	/// </summary>
	public static class LottoBlastUserLoginUtil
	{
		private const int PROFILE_PICTURE_SIZE = 128;
		/// <summary>
		/// The most friends playing the game that are loaded for the gifts modal.
		/// </summary>
		private const int FACEBOOK_FRIENDS_LIMIT = 100;

		private static readonly string[] FACEBOOK_LOGIN_SCOPE = new string[]
		{
			FacebookConstants.PERMISSION_PUBLIC_PROFILE,
			FacebookConstants.PERMISSION_EMAIL,
			FacebookConstants.PERMISSION_USER_FRIENDS
		};

		#region Events
		public static event EventHandler OnLoginFlowSuccess;
		public static event EventHandler OnLoginFlowFailure;
		public static event EventHandler OnLoginFlowMainViewRefresh;
		#endregion

		#region Flow State
		private static uint sz_StepOptions;
		/// <summary>
		/// What to do once Facebook has signed in and handed over the user info.
		/// </summary>
		private static Action sz_OnFacebookUserReady;
		private static SaveLocalUserDataCommand sz_SaveCommand;
		#endregion

		#region Initial Login
		/// <summary>
		/// Signs in as a guest: the server makes (or reloads) the guest user for the local UUID.
		/// </summary>
		public static void InitialLoginViaGuest()
		{
			BeginFlow(0);

			LoadGuestUserDataService service = new LoadGuestUserDataService(AppContent.Instance.PendingLocalLoadUserData.UUID);
			service.Call(HandleLoadGuestUserSuccess, HandleServiceFailure);
		}

		/// <summary>
		/// Signs in with Facebook and loads the Facebook user of that account.
		/// </summary>
		public static void InitialLoginViaFacebook()
		{
			BeginFlow(0);

			RequestFacebookUser(() => LoadFacebookUser(null, false));
		}

		/// <summary>
		/// Signs in with an existing DRAVAVAN account through the e-mail and password prompt.
		/// </summary>
		public static void InitialLoginViaDRAVAVAN()
		{
			BeginFlow(0);

			ShowEmailEntryPrompt();
		}

		/// <summary>
		/// Signs in again the user saved on this device: guests and Facebook users are reloaded by
		/// their UUID, DRAVAVAN accounts have their auth ticket checked first when the server asks for
		/// it. A missing or expired ticket fails the flow, so the user signs in again.
		/// </summary>
		public static void LoginReturningUser()
		{
			BeginFlow(0);

			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			if (local.UserType == ServerConstants.USER_TYPE_GUEST)
			{
				new LoadGuestUserDataService(local.UUID).Call(HandleLoadGuestUserSuccess, HandleServiceFailure);
			}
			else if (local.UserType == ServerConstants.USER_TYPE_FB_ONLY)
			{
				new LoadFacebookUserDataService(local.UUID, local.EmailAddress, local.FacebookTokenForBusiness).Call(HandleReloadFacebookUserSuccess, HandleServiceFailure);
			}
			else if (local.ShouldValidateAuth && !string.IsNullOrEmpty(local.EmailAddress))
			{
				string authTicket = local.AuthTicket;
				if (string.IsNullOrEmpty(authTicket))
				{
					FailFlow();
					return;
				}

				new ValidateAuthTicketService(authTicket).Call(HandleValidateAuthTicketSuccess, HandleServiceFailure);
			}
			else
			{
				LoadEmailUser(local.UUID, local.EmailAddress, local.FullName, local.IsFullRegistered, false, local.Source != null && local.Source != AutoLoginConstants.NONE);
			}
		}
		#endregion

		#region After Login
		/// <summary>
		/// Takes a signed-in user (guest, Facebook or not fully registered) to a DRAVAVAN account.
		/// The options are ELottoBlastUserLoginStepOption flags: SHOW_REGISTRATION and
		/// REQUIRE_FULL_REGISTRATION start with the registration prompt instead of the sign-in
		/// prompt, and send a DRAVAVAN account that only lacks full registration to its account page
		/// (the flow then fails, as nothing changed yet); SHOW_MAIN reports success through
		/// OnLoginFlowMainViewRefresh.
		/// </summary>
		public static void AfterLoginViaDRAVAVAN(uint _stepOptions = 0)
		{
			BeginFlow(_stepOptions);

			bool isRegistration = HasOption(ELottoBlastUserLoginStepOption.SHOW_REGISTRATION) || HasOption(ELottoBlastUserLoginStepOption.REQUIRE_FULL_REGISTRATION);
			bool isDRAVAVANAccount = IsDRAVAVANAccount(AppContent.Instance.UserData.UserType);
			if (isRegistration && isDRAVAVANAccount && !AppContent.Instance.UserData.IsFullRegistered)
			{
				AppContent.Instance.ShowPrime31Webview(AppContent.Instance.Environment + ServerConstants.URL_DRAVAVAN_MY_ACCOUNT + "?em=" + AppContent.Instance.PendingLocalLoadUserData.EmailAddress + "&gmt=" + AppContent.Instance.UserData.UUID, true);
				FailFlow();
			}
			else if (isRegistration)
			{
				ShowMiniRegEntryPrompt();
			}
			else
			{
				ShowEmailEntryPrompt();
			}
		}

		/// <summary>
		/// Connects Facebook to the signed-in user, then redeems the Facebook connection bonus.
		/// </summary>
		public static void AfterLoginConnectToFacebook()
		{
			BeginFlow(0);

			RequestFacebookUser(() => ConnectFacebook(false));
		}
		#endregion

		#region Bonuses
		/// <summary>
		/// Redeems the DRAVAVAN connection bonus once for a user with a DRAVAVAN account. Fails when
		/// there is nothing to redeem.
		/// </summary>
		public static void TryRedeemDRAVAVANBonus()
		{
			BeginFlow(0);

			UserDataVO user = AppContent.Instance.UserData;
			if (user == null || user.HasCollectedDRAVAVANBonus || !IsDRAVAVANAccount(user.UserType))
			{
				FailFlow();
				return;
			}

			new RedeemDRAVAVANBonusService(user.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress).Call(HandleRedeemDRAVAVANBonusSuccess, HandleServiceFailure);
		}

		/// <summary>
		/// Redeems the Facebook connection bonus once for a user connected to Facebook. Fails when
		/// there is nothing to redeem.
		/// </summary>
		public static void TryRedeemFacebookBonus()
		{
			BeginFlow(0);

			UserDataVO user = AppContent.Instance.UserData;
			if (user == null || user.HasCollectedFacebookBonus || !user.IsFacebookConnected)
			{
				FailFlow();
				return;
			}

			new RedeemFacebookBonusService(user.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress).Call(HandleRedeemFacebookBonusSuccess, HandleServiceFailure);
		}

		private static void HandleRedeemDRAVAVANBonusSuccess(object _sender, RESTServiceEventArgs _e)
		{
			AppContent.Instance.UserData.HasCollectedDRAVAVANBonus = true;
			AppContent.Instance.UserData.Tokens += AppContent.Instance.AppData.Config.TokenExchangeConnectionBonus;
			AppContent.Instance.TrackingManager.TrackEvent("Bonus_DRAVAVANConnect_Redeemed", null, TrackingConstants.SDK_LOTTO_SET);
			EndFlowSuccess();
		}

		private static void HandleRedeemFacebookBonusSuccess(object _sender, RESTServiceEventArgs _e)
		{
			AppContent.Instance.UserData.HasCollectedFacebookBonus = true;
			AppContent.Instance.UserData.ChangeChips(AppContent.Instance.AppData.Config.FacebookConnectionBonus);
			AppContent.Instance.TrackingManager.TrackEvent("Bonus_FBConnect_Redeemed", null, TrackingConstants.SDK_LOTTO_SET);
			EndFlowSuccess();
		}
		#endregion

		#region Guest
		private static void HandleLoadGuestUserSuccess(object _sender, RESTServiceEventArgs _e)
		{
			LoadGuestUserDataService service = _e.CastService<LoadGuestUserDataService>();
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			local.ShouldValidateAuth = service.ShouldValidateAuth;
			local.FullName = "guest";
			CompleteLogin();
		}
		#endregion

		#region Facebook
		private static void RequestFacebookUser(Action _onUserReady)
		{
			sz_OnFacebookUserReady = _onUserReady;

			FacebookManager facebook = FacebookManager.Instance;
			facebook.OnInitialLoginSuccess += HandleFacebookInitialLoginSuccess;
			facebook.OnInitialLoginFailure += HandleFacebookInitialLoginFailure;
			facebook.InitialLogin(FACEBOOK_LOGIN_SCOPE, PROFILE_PICTURE_SIZE, PROFILE_PICTURE_SIZE);
		}

		private static void HandleFacebookInitialLoginSuccess(object _sender, FacebookEventArgs _e)
		{
			RemoveFacebookLoginListeners();

			FacebookManager facebook = FacebookManager.Instance;
			facebook.OnUserInfoSuccess += HandleFacebookUserInfoSuccess;
			facebook.OnUserInfoFailure += HandleFacebookUserInfoFailure;
			facebook.RequestUserInfo();
		}

		private static void HandleFacebookInitialLoginFailure(object _sender, FacebookEventArgs _e)
		{
			RemoveFacebookLoginListeners();
			FailFlowWithError("FACEBOOK", "Unable to sign in with Facebook. Please try again.");
		}

		private static void HandleFacebookUserInfoSuccess(object _sender, FacebookEventArgs _e)
		{
			RemoveFacebookUserInfoListeners();
			FacebookManager.Instance.RequestAppFriends(FACEBOOK_FRIENDS_LIMIT);
			FacebookManager.Instance.ReadAllRequests();

			Action onUserReady = sz_OnFacebookUserReady;
			sz_OnFacebookUserReady = null;
			onUserReady();
		}

		private static void HandleFacebookUserInfoFailure(object _sender, FacebookEventArgs _e)
		{
			RemoveFacebookUserInfoListeners();
			FailFlowWithError("FACEBOOK", "Your Facebook e-mail address and public profile are needed to sign in.");
		}

		private static void RemoveFacebookLoginListeners()
		{
			FacebookManager.Instance.OnInitialLoginSuccess -= HandleFacebookInitialLoginSuccess;
			FacebookManager.Instance.OnInitialLoginFailure -= HandleFacebookInitialLoginFailure;
		}

		private static void RemoveFacebookUserInfoListeners()
		{
			FacebookManager.Instance.OnUserInfoSuccess -= HandleFacebookUserInfoSuccess;
			FacebookManager.Instance.OnUserInfoFailure -= HandleFacebookUserInfoFailure;
		}

		/// <summary>
		/// Loads the user of the signed-in Facebook account. A confirmed e-mail is the address the
		/// player picked or typed when the Facebook one could not be used.
		/// </summary>
		private static void LoadFacebookUser(string _confirmedEmail, bool _mergeAccounts)
		{
			FacebookUserVO fbUser = FacebookManager.Instance.PlayerUser;
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			string email = string.IsNullOrEmpty(_confirmedEmail) ? fbUser.Email : _confirmedEmail;

			LoadFacebookUserDataService service = new LoadFacebookUserDataService(local.UUID, email, fbUser.TokenForBusiness,
				GetFullName(fbUser), _confirmedEmail, local.UUID, local.EmailAddress, _mergeAccounts);
			service.Call((_sender, _e) => HandleLoadFacebookUserSuccess(_e, email, _confirmedEmail), HandleServiceFailure);
		}

		/// <summary>
		/// A returning Facebook user is reloaded without signing in to Facebook again, so any reply
		/// that asks the player to pick or merge an account sends them back to the login screen.
		/// </summary>
		private static void HandleReloadFacebookUserSuccess(object _sender, RESTServiceEventArgs _e)
		{
			LoadFacebookUserDataService service = _e.CastService<LoadFacebookUserDataService>();
			if (!service.IsValidResponse)
			{
				FailFlow();
				return;
			}

			AppContent.Instance.PendingLocalLoadUserData.ShouldValidateAuth = service.ShouldValidateAuth;
			CompleteLogin();
		}

		private static void HandleLoadFacebookUserSuccess(RESTServiceEventArgs _e, string _email, string _confirmedEmail)
		{
			LoadFacebookUserDataService service = _e.CastService<LoadFacebookUserDataService>();
			UserDataSRVO response = service.ServerResponseVO;

			if (service.IsValidResponse)
			{
				LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
				FacebookUserVO fbUser = FacebookManager.Instance.PlayerUser;
				local.FacebookID = fbUser.ID;
				local.FacebookTokenForBusiness = fbUser.TokenForBusiness;
				local.FullName = GetFullName(fbUser);
				local.EmailAddress = _email;
				if (!string.IsNullOrEmpty(_confirmedEmail))
				{
					local.ConfirmedEmailAddress = _confirmedEmail;
				}
				local.IsFacebookConnected = true;
				local.ShouldValidateAuth = service.ShouldValidateAuth;
				CompleteLogin();
			}
			else if (response.ErrorCode == ServerConstants.IL_20_ACCOUNT_SUGGESTION)
			{
				ShowAccountSuggestions(response.AccountSuggestions);
			}
			else if (response.ErrorCode == ServerConstants.IL_20_ACCOUNT_MERGE)
			{
				ShowMergeAccounts(response.MergeData, () => LoadFacebookUser(null, true));
			}
			else
			{
				ShowEmailConfirmationPrompt();
			}
		}

		private static void ShowAccountSuggestions(List<AccountSuggestionVO> _suggestions)
		{
			AccountSuggestionModalController modal = AppContent.Instance.ContentManager.Show(new AccountSuggestionModalController(_suggestions), false);
			EventHandler onSelected = null;
			EventHandler onCancelled = null;
			onSelected = (_sender, _e) =>
			{
				modal.OnAccountSelected -= onSelected;
				modal.OnCancelled -= onCancelled;
				// An address typed into the modal's own e-mail confirmation leaves the modal up.
				AppContent.Instance.ContentManager.Clear("UGUI USER LOGIN");
				LoadFacebookUser(modal.ConfirmedEmail, false);
			};
			onCancelled = (_sender, _e) =>
			{
				modal.OnAccountSelected -= onSelected;
				modal.OnCancelled -= onCancelled;
				FailFlow();
			};
			modal.OnAccountSelected += onSelected;
			modal.OnCancelled += onCancelled;
		}

		private static void ShowEmailConfirmationPrompt()
		{
			EmailConfirmationPromptController prompt = AppContent.Instance.ContentManager.Show(new EmailConfirmationPromptController(), false);
			EventHandler onSubmitted = null;
			EventHandler onCancelled = null;
			onSubmitted = (_sender, _e) =>
			{
				prompt.OnSubmitted -= onSubmitted;
				prompt.OnCancelled -= onCancelled;
				LoadFacebookUser(prompt.EmailAddress, false);
			};
			onCancelled = (_sender, _e) =>
			{
				prompt.OnSubmitted -= onSubmitted;
				prompt.OnCancelled -= onCancelled;
				FailFlow();
			};
			prompt.OnSubmitted += onSubmitted;
			prompt.OnCancelled += onCancelled;
		}

		private static void ConnectFacebook(bool _mergeAccounts)
		{
			FacebookUserVO fbUser = FacebookManager.Instance.PlayerUser;
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;

			ConnectFacebookService service = new ConnectFacebookService(AppContent.Instance.UserData.UUID, local.EmailAddress, fbUser.ID,
				fbUser.TokenForBusiness, fbUser.Email, local.FacebookFriendCount, local.AuthTicket, _mergeAccounts);
			service.Call(HandleConnectFacebookSuccess, HandleServiceFailure);
		}

		private static void HandleConnectFacebookSuccess(object _sender, RESTServiceEventArgs _e)
		{
			ConnectFacebookService service = _e.CastService<ConnectFacebookService>();
			ConnectFacebookSRVO response = service.ServerResponseVO;

			if (response.MergeData != null && response.MergeData.Count > 0)
			{
				ShowMergeAccounts(response.MergeData, () => ConnectFacebook(true));
				return;
			}

			FacebookUserVO fbUser = FacebookManager.Instance.PlayerUser;
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			local.FacebookID = fbUser.ID;
			local.FacebookTokenForBusiness = fbUser.TokenForBusiness;
			local.IsFacebookConnected = true;
			AppContent.Instance.UserData.FacebookID = fbUser.ID;
			AppContent.Instance.UserData.IsFacebookConnected = true;
			new LoadUserTokenBalanceService(AppContent.Instance.UserData.UUID, local.EmailAddress).Call(HandleTokenBalanceSuccess);

			if (AppContent.Instance.UserData.HasCollectedFacebookBonus)
			{
				CompleteLogin();
			}
			else
			{
				new RedeemFacebookBonusService(AppContent.Instance.UserData.UUID, local.EmailAddress).Call(HandleConnectFacebookBonusSuccess, HandleConnectFacebookBonusFailure);
			}
		}

		/// <summary>
		/// A merge adds the other account's tokens on the server; the connected player holds the
		/// server's balance.
		/// </summary>
		private static void HandleTokenBalanceSuccess(object _sender, RESTServiceEventArgs _e)
		{
			AppContent.Instance.UserData.Tokens = _e.CastService<LoadUserTokenBalanceService>().Tokens;
		}

		private static void HandleConnectFacebookBonusSuccess(object _sender, RESTServiceEventArgs _e)
		{
			AppContent.Instance.UserData.HasCollectedFacebookBonus = true;
			AppContent.Instance.UserData.ChangeChips(AppContent.Instance.AppData.Config.FacebookConnectionBonus);
			CompleteLogin();
		}

		private static void HandleConnectFacebookBonusFailure(object _sender, RESTServiceEventArgs _e)
		{
			// The connection itself went through; the bonus is tried again by the start-up checks.
			CompleteLogin();
		}

		private static string GetFullName(FacebookUserVO _fbUser)
		{
			return (_fbUser.FirstName + " " + _fbUser.LastName).Trim();
		}
		#endregion

		#region DRAVAVAN
		/// <summary>
		/// Shows the sign-in prompt; after a refused sign-in it shows again with the refused e-mail
		/// and the server's message, forced past the refused one that may still be playing out.
		/// </summary>
		private static void ShowEmailEntryPrompt(string _email = null, string _errorMessage = null)
		{
			EmailEntryPromptController prompt = AppContent.Instance.ContentManager.Show(new EmailEntryPromptController(_email, _errorMessage), _errorMessage != null);
			EventHandler onSubmitted = null;
			EventHandler onCancelled = null;
			onSubmitted = (_sender, _e) =>
			{
				prompt.OnSubmitted -= onSubmitted;
				prompt.OnCancelled -= onCancelled;
				new SpectrumLoginService(prompt.EmailAddress, prompt.Password).Call(HandleSpectrumLoginSuccess, HandleServiceFailure);
			};
			onCancelled = (_sender, _e) =>
			{
				prompt.OnSubmitted -= onSubmitted;
				prompt.OnCancelled -= onCancelled;
				FailFlow();
			};
			prompt.OnSubmitted += onSubmitted;
			prompt.OnCancelled += onCancelled;
		}

		private static void HandleSpectrumLoginSuccess(object _sender, RESTServiceEventArgs _e)
		{
			SpectrumLoginService service = _e.CastService<SpectrumLoginService>();

			if (service.AccountLocked)
			{
				FailFlowWithError("ACCOUNT LOCKED", "Your account has been locked. Please try again later.");
			}
			else if (!service.IsValidLogin)
			{
				ShowEmailEntryPrompt(service.Email, service.GetInvalidMessage("password") ?? service.GetInvalidMessage("email"));
			}
			else
			{
				ApplyAccountLogin(service.UUID, service.Email, service.FullName, service.IsFullRegistered, service.AuthTicket, service.ShouldValidateAuth);
			}
		}

		private static void ShowMiniRegEntryPrompt()
		{
			MiniRegEntryPromptController prompt = AppContent.Instance.ContentManager.Show(new MiniRegEntryPromptController(), false);
			EventHandler onSubmitted = null;
			EventHandler onCancelled = null;
			onSubmitted = (_sender, _e) =>
			{
				prompt.OnSubmitted -= onSubmitted;
				prompt.OnCancelled -= onCancelled;
				// The prompt only submits once both pairs match, so each value is sent as its own
				// confirmation.
				new MiniRegLoginService(prompt.EmailAddress, prompt.Password, prompt.EmailAddress, prompt.Password).Call(HandleMiniRegLoginSuccess, HandleServiceFailure);
			};
			onCancelled = (_sender, _e) =>
			{
				prompt.OnSubmitted -= onSubmitted;
				prompt.OnCancelled -= onCancelled;
				FailFlow();
			};
			prompt.OnSubmitted += onSubmitted;
			prompt.OnCancelled += onCancelled;
		}

		private static void HandleMiniRegLoginSuccess(object _sender, RESTServiceEventArgs _e)
		{
			MiniRegLoginService service = _e.CastService<MiniRegLoginService>();

			if (!service.IsValidLogin)
			{
				FailFlowWithError("REGISTRATION", "An account already exists for this e-mail address, or the e-mail address or password is not valid.");
			}
			else
			{
				ApplyAccountLogin(service.UUID, service.Email, service.FullName, service.IsFullRegistered, service.AuthTicket, service.ShouldValidateAuth);
			}
		}

		/// <summary>
		/// Keeps the account of a successful sign-in or registration and loads its user, tying the
		/// current session (guest or Facebook) to it.
		/// </summary>
		private static void ApplyAccountLogin(string _uuid, string _email, string _fullName, bool _isFullRegistered, string _authTicket, bool _shouldValidateAuth)
		{
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			string oldUUID = local.UUID;
			string oldEmail = local.EmailAddress;

			local.UUID = _uuid;
			local.EmailAddress = _email;
			local.ConfirmedEmailAddress = _email;
			local.FullName = _fullName;
			local.IsFullRegistered = _isFullRegistered;
			local.AuthTicket = _authTicket;
			local.AuthTicketAcquiredTime = DateTime.UtcNow.Ticks;
			local.ShouldValidateAuth = _shouldValidateAuth;

			LoadEmailUser(_uuid, _email, _fullName, _isFullRegistered, false, false, oldUUID, oldEmail);
		}

		private static void LoadEmailUser(string _uuid, string _email, string _fullName, bool _isFullRegistered, bool _mergeAccounts, bool _autoLogin, string _oldUUID = null, string _oldEmail = null)
		{
			LoadEmailUserDataService service = new LoadEmailUserDataService(_uuid, _email, _fullName, _isFullRegistered, _oldUUID, _oldEmail, _mergeAccounts, _autoLogin);
			service.Call((_sender, _e) => HandleLoadEmailUserSuccess(_e, _uuid, _email, _fullName, _isFullRegistered, _oldUUID, _oldEmail), HandleServiceFailure);
		}

		private static void HandleLoadEmailUserSuccess(RESTServiceEventArgs _e, string _uuid, string _email, string _fullName, bool _isFullRegistered, string _oldUUID, string _oldEmail)
		{
			LoadEmailUserDataService service = _e.CastService<LoadEmailUserDataService>();
			UserDataSRVO response = service.ServerResponseVO;

			if (service.IsValidResponse)
			{
				AppContent.Instance.PendingLocalLoadUserData.Source = AutoLoginConstants.NONE;
				CompleteLogin();
			}
			else if (response.ErrorCode == ServerConstants.IL_20_ACCOUNT_MERGE)
			{
				ShowMergeAccounts(response.MergeData, () => LoadEmailUser(_uuid, _email, _fullName, _isFullRegistered, true, false, _oldUUID, _oldEmail));
			}
			else
			{
				FailFlowWithError("SIGN IN", "This e-mail address is already used by another account.");
			}
		}

		private static void HandleValidateAuthTicketSuccess(object _sender, RESTServiceEventArgs _e)
		{
			if (!_e.CastService<ValidateAuthTicketService>().IsValidResponse)
			{
				FailFlow();
				return;
			}

			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			LoadEmailUser(local.UUID, local.EmailAddress, local.FullName, local.IsFullRegistered, false, false);
		}
		#endregion

		#region Shared Steps
		private static void ShowMergeAccounts(List<AccountMergeSuggestionVO> _mergeData, Action _onContinue)
		{
			MergeAccountErrorController modal = AppContent.Instance.ContentManager.Show(new MergeAccountErrorController(_mergeData), false);
			EventHandler onContinue = null;
			EventHandler onCancelled = null;
			onContinue = (_sender, _e) =>
			{
				modal.OnContinue -= onContinue;
				modal.OnCancelled -= onCancelled;
				_onContinue();
			};
			onCancelled = (_sender, _e) =>
			{
				modal.OnContinue -= onContinue;
				modal.OnCancelled -= onCancelled;
				FailFlow();
			};
			modal.OnContinue += onContinue;
			modal.OnCancelled += onCancelled;
		}

		/// <summary>
		/// The user data was replaced by the server's: the local record takes over its identity
		/// and is saved before the flow reports success.
		/// </summary>
		private static void CompleteLogin()
		{
			UserDataVO user = AppContent.Instance.UserData;
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			local.UUID = user.UUID;
			local.UserType = user.UserType;
			local.IsFullRegistered = user.IsFullRegistered;
			local.IsFacebookConnected = local.IsFacebookConnected || user.IsFacebookConnected;
			local.IsFirstTimeUser = false;

			PromoUtil.MarkGMTandEmailAsHandled(local.UUID, local.EmailAddress);

			sz_SaveCommand = new SaveLocalUserDataCommand();
			sz_SaveCommand.OnComplete += HandleSaveLocalUserDataComplete;
			sz_SaveCommand.Execute();
		}

		private static void HandleSaveLocalUserDataComplete(object _sender, EventArgs _e)
		{
			sz_SaveCommand.OnComplete -= HandleSaveLocalUserDataComplete;
			sz_SaveCommand.Dispose();
			sz_SaveCommand = null;

			EndFlowSuccess();
		}
		#endregion

		#region Flow Helpers
		private static void BeginFlow(uint _stepOptions)
		{
			sz_StepOptions = _stepOptions;
			AppContent.Instance.IsLoggingIn = true;
		}

		private static bool HasOption(ELottoBlastUserLoginStepOption _option)
		{
			return (sz_StepOptions & (uint)_option) != 0;
		}

		/// <summary>
		/// Accounts that sign in with an e-mail address and password: gold, silver and
		/// mini-registered users.
		/// </summary>
		private static bool IsDRAVAVANAccount(int _userType)
		{
			return _userType == ServerConstants.USER_TYPE_GOLD || _userType == ServerConstants.USER_TYPE_SILVER || _userType == ServerConstants.USER_TYPE_MINIREG;
		}

		private static void EndFlowSuccess()
		{
			AppContent.Instance.IsLoggingIn = false;
			Debug.Log("[Login Util] - Login flow complete for user type " + AppContent.Instance.UserData.UserType);

			if (HasOption(ELottoBlastUserLoginStepOption.SHOW_MAIN))
			{
				OnLoginFlowMainViewRefresh.Dispatch(null);
			}
			else
			{
				OnLoginFlowSuccess.Dispatch(null);
			}
		}

		private static void HandleServiceFailure(object _sender, RESTServiceEventArgs _e)
		{
			Debug.Log("[Login Util] - Login flow failed on " + _e.Service.GetType().Name);
			FailFlow();
		}

		private static void FailFlowWithError(string _header, string _message)
		{
			AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
				.AddHeader(_header)
				.AddMessage(_message)
				.AddButton("OK"), "UGUI USER LOGIN");
			FailFlow();
		}

		private static void FailFlow()
		{
			sz_OnFacebookUserReady = null;
			AppContent.Instance.IsLoggingIn = false;
			OnLoginFlowFailure.Dispatch(null);
		}
		#endregion
	}
}
