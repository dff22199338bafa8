/*
 * Runs the login screen. After play-in it tracks the open and enables three buttons: account,
 * Facebook and guest. Each click detaches the buttons, and every path except guest cancel
 * subscribes to the login utility's success and failure events before starting a flow. Failure
 * wipes local data and re-enables the buttons; success tracks by user type and raises
 * OnLoginComplete. The utility's events are unsubscribed on every exit (success, failure, play-out
 * and disposal) so a stale handler cannot fire on a later login.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Altetia.TK2D.Interaction;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Util;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Facebook;
using DRAVAVAN.Lotto.Util;
using Altetia.UGUI.Controls;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Login screen offering DRAVAVAN account, Facebook or guest sign-in. It raises OnLoginComplete
	/// once a login flow succeeds.
	/// </summary>
	public class ViewLoginController : BaseLottoUGUIController
	{
		#region Event Handler
		/// <summary>
		/// Raised when a login flow reports success; it is cleared in DisposeSelf.
		/// </summary>
		public event EventHandler OnLoginComplete;
		#endregion
		public ViewLoginController() : base("UGUI VIEW", "ViewLogin_KProc.prefab", "LibraryAudioExternalCommon", "LibraryL22UserLoginAssets")
		{
		}
		
		#region Controller Hooks
		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle) 
		{
			// Inserted at index 0 so the loader appears before the other preload commands; PlayIn
			// hides it.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			m_Content = GetContent<ViewLoginContent>();
			// Both containers get the same full-screen scale.
			Vector3 scale = AspectRatioUtil.GetFullScale();
			m_Content.Visuals.localScale = scale;
			m_Content.BottomEffectsContainer.localScale=scale;
			
			// Must run before PlayIn calls StartIntro.
			m_Content.TransitionManager.Init();
		}
		
		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();
			
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");
			
			// PlayInComplete runs only when the intro tween finishes, which then leads to
			// InitAfterPlayInComplete.
			m_Content.TransitionManager.StartIntro().OnComplete(PlayInComplete);
		}
		
		protected override void InitAfterPlayInComplete()
		{
			AppContent.Instance.TrackingManager.TrackEvent("Activate_Open", null, TrackingConstants.SDK_LOTTO_SET);
			// Buttons become clickable only after the intro has finished.
			AddListeners();
		}
		#endregion
		
		#region Listeners
		//login via DRAVAVAN
		private void HandleDRAVAVANLoginBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			
			// All buttons are detached so no second flow can start until failure or cancel
			// restores them.
			RemoveListeners();
			
			AppContent.Instance.TrackingManager.TrackEvent("Activate_DRAVAVANAccount_Click", null, TrackingConstants.SDK_LOTTO_SET);
			LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleOnLoginFlowFailure;
			LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleOnLoginFlowSuccess;
			LottoBlastUserLoginUtil.InitialLoginViaDRAVAVAN();
		}
		
		private void HandleFacebookBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			
			RemoveListeners();
			
			AppContent.Instance.TrackingManager.TrackEvent("Activate_FBConnect_Click", null, TrackingConstants.SDK_LOTTO_SET);
			LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleOnLoginFlowFailure;
			LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleOnLoginFlowSuccess;
			LottoBlastUserLoginUtil.InitialLoginViaFacebook();
		}
		
		private void HandleGuestBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			
			RemoveListeners();
			
			AppContent.Instance.TrackingManager.TrackEvent("Activate_Guest_Click", null, TrackingConstants.SDK_LOTTO_SET);
			// No login starts yet. Continue begins the guest flow, and Cancel restores the
			// buttons.
			AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
			                                     .AddHeader("GUEST MODE")
			                                     .AddMessage("By tapping Continue below, you understand and agree that by playing in Guest mode, you will not be eligible for any prizes offered in DRAVAVANLotto App!\nIn addition, you must be a registered player to bank or redeem any tokens received during game play.")
			                                     .AddButton("Continue", HandleGuestContinuePressed)
			                                     .AddButton("Cancel", HandleGuestCancelPressed), "UGUI USER LOGIN");
		}
		
		private void HandleGuestContinuePressed()
		{
			LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleOnLoginFlowFailure;
			LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleOnLoginFlowSuccess;
			LottoBlastUserLoginUtil.InitialLoginViaGuest();
		}
		
		private void HandleGuestCancelPressed()
		{
			// Only cancel restores the buttons here; Continue leaves them detached until the flow
			// fails.
			AppContent.Instance.TrackingManager.TrackEvent("Activate_Guest_Cancelled", null, TrackingConstants.SDK_LOTTO_SET);
			AddListeners();
		}
		#endregion

		#region Core Logic
		/// <summary>
		/// Both events are unsubscribed, local data is wiped, and the buttons come back so the user
		/// can retry.
		/// </summary>
		private void HandleOnLoginFlowFailure(object _sender, EventArgs _e)
		{
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnLoginFlowSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnLoginFlowFailure;
			
			AppContent.Instance.WipeLocalData();
			
			AddListeners();
		}
		
		private void HandleOnLoginFlowSuccess(object _sender, EventArgs _e)
		{
			// Sign-in success is tracked by user type: 4 counts as Facebook, 1 as a DRAVAVAN
			// account (plus Facebook if it is connected), and 0 as guest. Other values track
			// nothing.
			if(AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_FB_ONLY)
			{
				AppContent.Instance.TrackingManager.TrackEvent("Activate_FBConnect_Success", null, TrackingConstants.SDK_LOTTO_SET);
			}
			else if(AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_GOLD)
			{
				if(AppContent.Instance.UserData.IsFacebookConnected)
				{
					AppContent.Instance.TrackingManager.TrackEvent("Activate_FBConnect_Success", null, TrackingConstants.SDK_LOTTO_SET);
				}
				
				AppContent.Instance.TrackingManager.TrackEvent("Activate_DRAVAVANAccount_Success", null, TrackingConstants.SDK_LOTTO_SET);
			}
			else if(AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_GUEST)
			{
				AppContent.Instance.TrackingManager.TrackEvent("Activate_Guest_Success", null, TrackingConstants.SDK_LOTTO_SET);
			}
			
			// Unsubscribed before raising completion so a later flow cannot call back into this
			// controller.
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnLoginFlowSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnLoginFlowFailure;
			
			CompleteLoginFlow();
		}
		
		private void CompleteLoginFlow()
		{
			Debug.Log("LOGIN COMPLETE");
			OnLoginComplete.Dispatch(this);
		}
		#endregion
		
		#region PlayOut
		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");
			
			// Covers leaving the screen while a flow is still running.
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnLoginFlowSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnLoginFlowFailure;
			
			RemoveListeners();
			
			// PlayOutComplete runs when the outro tween ends.
			m_Content.TransitionManager.StartOutro().OnComplete(PlayOutComplete);
		}
		#endregion

		#region Private Methods
		private void AddListeners()
		{
			m_Content.DRAVAVANLoginBtn.OnClick += HandleDRAVAVANLoginBtnOnClick;
			m_Content.FacebookLoginBtn.OnClick += HandleFacebookBtnOnClick;
			m_Content.GuestLoginBtn.OnClick += HandleGuestBtnOnClick;
		}
		
		private void RemoveListeners()
		{
			m_Content.DRAVAVANLoginBtn.OnClick -= HandleDRAVAVANLoginBtnOnClick;
			m_Content.FacebookLoginBtn.OnClick -= HandleFacebookBtnOnClick;
			m_Content.GuestLoginBtn.OnClick -= HandleGuestBtnOnClick;
		}
		#endregion

		#region Disposal
		/// <summary>
		/// Repeats the unsubscriptions in case disposal happens without play-out, then drops the
		/// event listeners and the content reference.
		/// </summary>
		protected override void DisposeSelf()
		{
			RemoveListeners();

			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnLoginFlowSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnLoginFlowFailure;

			OnLoginComplete = null;
			m_Content = null;

			base.DisposeSelf();
		}
		#endregion
		
		#region Private Properties
		private ViewLoginContent m_Content;
		#endregion
	}
}
