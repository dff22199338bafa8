/*
 * Shows a popup offering a guest user two login choices, driven by a GenericErrorDataVO whose
 * action button one and two flags map to the Facebook login button and the second login button. A
 * loader is shown while the prefab loads and hidden as the panel slides in. Every button plays a
 * click sound, runs its callback if any, then unsubscribes all handlers and clears the popup.
 */
using UnityEngine;

using Altetia.Command;
using Altetia.AssetManagement;

using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Command;

using Altetia.UGUI.Controls;

using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class GuestUpgradeErrorController : AbstractErrorController
	{
		private GuestUpgradeErrorContent	m_Content;
		
		private GenericErrorDataVO			m_DataVO;

		public GuestUpgradeErrorController(GenericErrorDataVO _data) : base("UGUI USER LOGIN", "GuestUpgradeError_KProc.prefab", "LibraryL22UserLoginAssets")
		{
			m_DataVO = _data;
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Inserted at index 0 so the loader appears before any other preload step runs; PlayIn
			// hides it.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<GuestUpgradeErrorContent>();

			//Scale the visuals to the aspect ratio.
			m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();

			ContentVisuals = m_Content.Visuals;

			// All three buttons start hidden and are shown only when their flag is set, so the
			// prefab's own active states never leak through.
			m_Content.CloseBtn.gameObject.SetActive(false);
			m_Content.FacebookLoginBtn.gameObject.SetActive(false);
			m_Content.DRAVAVANLoginBtn.gameObject.SetActive(false);

			// The data's header and sub-header are unused by this popup.
			m_Content.MessageLbl.text = m_DataVO.MessageKey;

			if (m_DataVO.ShouldShowCloseBtn)
			{
				m_Content.CloseBtn.gameObject.SetActive(true);
				m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
			}

			if (m_DataVO.ShouldShowActionBtnOne)
			{
				m_Content.FacebookLoginBtn.gameObject.SetActive(true);
				m_Content.FacebookLoginBtn.OnClick += HandleFacebookBtnOnClick;
				m_Content.FacebookLoginLbl.text = m_DataVO.ActionKeyOne;
			}

			if (m_DataVO.ShouldShowActionBtnTwo)
			{
				m_Content.DRAVAVANLoginBtn.gameObject.SetActive(true);
				m_Content.DRAVAVANLoginBtn.OnClick += HandleDRAVAVANLoginBtnOnClick;
				m_Content.DRAVAVANLoginLbl.text = m_DataVO.ActionKeyTwo;
			}
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();
			base.PlayIn();
		}

		/// <summary>
		/// Empty override: handlers are already subscribed during InitAfterPrefabLoadComplete, so
		/// nothing else is done once the slide-in ends.
		/// </summary>
		protected override void InitAfterPlayInComplete()
		{
		}

        private void HandleFacebookBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBBTN2.wav");

            if (m_DataVO.ActionCallbackOne != null)
            {
                m_DataVO.ActionCallbackOne();
            }

            // Unlike the generic popup, every button here closes regardless of the auto-close
            // flags.
            CloseGenericError();
        }

        private void HandleDRAVAVANLoginBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
            AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			if (m_DataVO.ActionCallbackTwo != null)
			{
				m_DataVO.ActionCallbackTwo ();
			}

			CloseGenericError();
		}

		private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");

			if (m_DataVO.ActionCallbackClose != null)
			{
				m_DataVO.ActionCallbackClose ();
			}

			CloseGenericError();
		}

		private void CloseGenericError()
		{
			RemoveListeners();
			ClearSelf();
		}

		private void RemoveListeners()
		{
			if (m_DataVO.ShouldShowCloseBtn)
			{
				m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
			}

			if (m_DataVO.ShouldShowActionBtnOne)
			{
				m_Content.FacebookLoginBtn.OnClick -= HandleFacebookBtnOnClick;
			}

			if (m_DataVO.ShouldShowActionBtnTwo)
			{
				m_Content.DRAVAVANLoginBtn.OnClick -= HandleDRAVAVANLoginBtnOnClick;
			}
		}

		protected override void DisposeSelf()
		{
			// Unsubscribes again in case the popup is disposed without a button press; this relies
			// on m_DataVO still being set.
			RemoveListeners ();

			m_Content = null;

			base.DisposeSelf();
		}
	}
}
