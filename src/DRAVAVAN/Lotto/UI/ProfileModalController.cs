/*
 * Shows the profile modal in the upper-modal group. Once the prefab loads, Refresh fills every
 * label, the XP bar, the photo and the connect buttons from the current user data; the panel then
 * slides in and the buttons are wired. The Collections button opens a collections prompt on top.
 * Either connect button detaches all buttons, subscribes to the login flow's success and failure
 * events, then starts the flow. Whichever event fires first unsubscribes both, runs Refresh again
 * and re-wires the buttons.
 */
using System;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Facebook;
using DRAVAVAN.Lotto.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// The player's profile: name, picture, level and statistics, the collections, and the
	/// connections still open to the player (Facebook, a DRAVAVAN account).
	/// </summary>
	public class ProfileModalController : BaseLottoTK2DController
	{
		private ProfileModalContent m_Content;

		public ProfileModalController()
			: base("TK2D UPPERMODAL", "ProfileModal_KProc.prefab", "LibraryCommonAssets", "LibraryCollectionsPromptAssets")
		{
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Inserted at index 0 so the loader shows before the rest of the preload runs.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<ProfileModalContent>();
			Refresh();
		}

		/// <summary>
		/// XP progress runs from the XP of the current level to that of the next one.
		/// </summary>
		private void Refresh()
		{
			UserDataVO user = AppContent.Instance.UserData;
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;

			// Falls back to "Guest" when the local user has no real full name.
			m_Content.NameLbl.text = local.HasActualFullName() ? local.FullName : "Guest";
			m_Content.LevelLbl.text = "Level " + user.Level.ToString("N0");
			m_Content.TokensLbl.text = user.Tokens.ToString("N0");
			m_Content.GamesPlayedLbl.text = user.GamesPlayed.ToString("N0");
			m_Content.NumbersMatchedLbl.text = user.NumbersMatched.ToString("N0");
			m_Content.TotalChipsWonLbl.text = user.TotalChipsWon.ToString("N0");

			LevelVO current = user.GetCurrentLevelVO();
			LevelVO next = user.GetNextLevelVO();
			// Example: current level needs 1000 XP, the next 1500, the user has 1200, giving 200 /
			// 500 = 0.4. The float cast keeps the division fractional. The bar is full when there
			// is no next level or the thresholds do not increase.
			m_Content.XPBar.Progress = next != null && next.RequiredXP > current.RequiredXP ?
				Mathf.Clamp01((float)(user.XP - current.RequiredXP) / (next.RequiredXP - current.RequiredXP)) : 1f;

			// A picture is used only if the user is connected and FacebookManager has a player
			// user.
			Texture2D picture = user.IsFacebookConnected && FacebookManager.Instance.PlayerUser != null ? FacebookManager.Instance.PlayerUser.ProfilePicture : null;
			// With no picture, the material keeps its texture and the default photo is shown
			// instead.
			if (picture != null)
			{
				m_Content.ProfilePhoto.material.mainTexture = picture;
			}
			m_Content.ProfilePhoto.gameObject.SetActive(picture != null);
			m_Content.DefaultPhoto.SetActive(picture == null);

			m_Content.FacebookConnectBtn.gameObject.SetActive(!user.IsFacebookConnected);
			// The DRAVAVAN connect button shows only for guest and FB_ONLY user types.
			m_Content.DRAVAVANConnectBtn.gameObject.SetActive(user.UserType == ServerConstants.USER_TYPE_GUEST || user.UserType == ServerConstants.USER_TYPE_FB_ONLY);
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

			Vector3 modalPos = m_Content.ModalTransform.position;
			Vector3 startPos = modalPos;
			startPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.position = startPos;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(modalPos, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);

			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);
		}

		protected override void InitAfterPlayInComplete()
		{
			// Buttons are wired only after the slide-in finishes.
			AddListeners();
		}

		private void HandleCloseBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			RemoveListeners();
			ClearSelf();
		}

		private void HandleCollectionsBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			CollectionsPromptDataVO data = new CollectionsPromptDataVO();
			data.ShouldAllowPaging = true;
			// Always opens the first theme instance, so ThemeInstances needs at least one entry.
			data.ThemeInstance = AppContent.Instance.UserData.ThemeInstances[0];
			// The profile stays open underneath with its buttons still wired.
			AppContent.Instance.ContentManager.Show(new CollectionsPromptController(data), false);
		}

		private void HandleFacebookConnectBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			// Subscribing before the flow starts means even a flow that ends immediately finds the
			// handlers in place.
			StartLoginFlow();
			LottoBlastUserLoginUtil.AfterLoginConnectToFacebook();
		}

		private void HandleDRAVAVANConnectBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			StartLoginFlow();
			LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN();
		}

		/// <summary>
		/// The buttons stay off while a connection runs; either end refreshes the profile.
		/// </summary>
		private void StartLoginFlow()
		{
			RemoveListeners();
			LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleLoginFlowEnded;
			LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleLoginFlowEnded;
		}

		private void HandleLoginFlowEnded(object _sender, EventArgs _e)
		{
			// Both events are detached, so only the first one to fire is handled.
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleLoginFlowEnded;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleLoginFlowEnded;
			// Runs again so the connect buttons and the photo reflect the new connection state.
			Refresh();
			AddListeners();
		}

		private void AddListeners()
		{
			m_Content.CloseBtn.OnPressed += HandleCloseBtnOnPressed;
			m_Content.CollectionsBtn.OnPressed += HandleCollectionsBtnOnPressed;
			m_Content.FacebookConnectBtn.OnPressed += HandleFacebookConnectBtnOnPressed;
			m_Content.DRAVAVANConnectBtn.OnPressed += HandleDRAVAVANConnectBtnOnPressed;
		}

		private void RemoveListeners()
		{
			m_Content.CloseBtn.OnPressed -= HandleCloseBtnOnPressed;
			m_Content.CollectionsBtn.OnPressed -= HandleCollectionsBtnOnPressed;
			m_Content.FacebookConnectBtn.OnPressed -= HandleFacebookConnectBtnOnPressed;
			m_Content.DRAVAVANConnectBtn.OnPressed -= HandleDRAVAVANConnectBtnOnPressed;
		}

		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

			Vector3 endPos = m_Content.ModalTransform.position;
			endPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(endPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void DisposeSelf()
		{
			// Unconditional, because the modal can close while a login flow is still running;
			// removing a handler that was never added is harmless in C#.
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleLoginFlowEnded;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleLoginFlowEnded;

			// m_Content is null if disposal happens before the prefab loaded or after it already
			// ran.
			if (m_Content != null)
			{
				RemoveListeners();
				m_Content.ModalTransform.DOKill();
				m_Content.BlockerSprite.DOKill();
				m_Content = null;
			}

			base.DisposeSelf();
		}
	}
}
