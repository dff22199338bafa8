/*
 * Prompts the user to finish registration through the login flow. After the prefab loads, the
 * controller scales the visuals and reparents the close button into its container. It fills the
 * localized copy and initialises the transition manager before calling base init. Continue
 * detaches the buttons and starts LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN(2), listening for
 * success or failure. On success it restarts the flow until the user is fully registered, then
 * clears the modal. Failure restores the button listeners, and close clears the modal directly.
 * DisposeSelf detaches all handlers.
 */
using System;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Util;
using DG.Tweening;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class LottoPathRegistrationModalController : AbstractModalController
	{
	    private LottoPathRegistrationModalContent m_Content;

		public LottoPathRegistrationModalController() : base("UGUI PROMPT", "LottoPathRegistrationModal_KProc.prefab", new string[] { "LibraryL22UserLoginAssets" })
		{
		}

		public override void InitAfterPrefabLoadComplete()
		{
            m_Content = base.GetContent<LottoPathRegistrationModalContent>();

		    var scale = AspectRatioUtil.GetFullScale();
		    this.m_Content.Visuals.localScale = scale;
		    this.m_Content.BottomVisuals.localScale = scale;
		    // Reparenting and zeroing anchoredPosition places the button exactly at its
		    // container's anchor point.
		    this.m_Content.CloseBtn.transform.SetParent(m_Content.CloseBtnContainer);
            this.m_Content.CloseBtn.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

		    this.m_Content.ContinueBtnLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LottoPathRegistrationPushModalBtn");
		    this.m_Content.MessageLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LottoPathRegistrationPushModalBody");
		    m_Content.FooterMessageLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_PATH_REGISTRATION_PUSH_MODAL_FOOTER");

            m_Content.TransitionManager.Init();

			// The content fields are configured before base init runs.
			base.InitAfterPrefabLoadComplete();
		}
        protected override void PlayIn()
        {
            // PlayInComplete runs when the intro sequence ends; buttons are wired after that.
            this.m_Content.TransitionManager.StartIntro().OnComplete(new TweenCallback(base.PlayInComplete));
        }
        protected override void InitAfterPlayInComplete()
        {
            AddListeners();
        }
        private void HandleOnDRAVAVANLoginFlowFailure(object sender, EventArgs e)
        {
            // Both flow handlers are detached first so each flow result is handled once;
            // RemoveListeners before AddListeners keeps buttons from being subscribed twice.
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= this.HandleOnDRAVAVANLoginFlowFailure;
            LottoBlastUserLoginUtil.OnLoginFlowSuccess -= this.HandleOnDRAVAVANLoginFlowSuccess;
            this.RemoveListeners();
            this.AddListeners();
        }

        private void HandleOnDRAVAVANLoginFlowSuccess(object sender, EventArgs e)
        {
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= this.HandleOnDRAVAVANLoginFlowFailure;
            LottoBlastUserLoginUtil.OnLoginFlowSuccess -= this.HandleOnDRAVAVANLoginFlowSuccess;
            // An unregistered user restarts the same flow, re-subscribing first, so the loop ends
            // only on full registration or failure.
            if (!AppContent.Instance.UserData.IsFullRegistered)
            {
                LottoBlastUserLoginUtil.OnLoginFlowFailure += this.HandleOnDRAVAVANLoginFlowFailure;
                LottoBlastUserLoginUtil.OnLoginFlowSuccess += this.HandleOnDRAVAVANLoginFlowSuccess;
                LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN(2);
            }
            else
            {
                this.ClearSelf();
            }
        }
        private void HandleContinueBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBBTN2.wav");

            // Buttons stay inactive while the login flow runs; failure or disposal is the only
            // path that re-enables or detaches them.
            this.RemoveListeners();
            LottoBlastUserLoginUtil.OnLoginFlowFailure += this.HandleOnDRAVAVANLoginFlowFailure;
            LottoBlastUserLoginUtil.OnLoginFlowSuccess += this.HandleOnDRAVAVANLoginFlowSuccess;
            LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN(2);
        }
        private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav");

            this.RemoveListeners();
            base.ClearSelf();
        }
        protected override void PlayOut()
        {
            this.m_Content.TransitionManager.StartOutro().OnComplete(new TweenCallback(base.PlayOutComplete));
        }
        private void AddListeners()
        {
            this.m_Content.ContinueBtn.OnClick += this.HandleContinueBtnOnClick;
            this.m_Content.CloseBtn.OnClick += this.HandleCloseBtnOnClick;
        }

        private void RemoveListeners()
        {
            this.m_Content.ContinueBtn.OnClick -= this.HandleContinueBtnOnClick;
            this.m_Content.CloseBtn.OnClick -= this.HandleCloseBtnOnClick;
        }
        protected override void DisposeSelf()
        {
            this.RemoveListeners();

            // Removing a handler that is not subscribed has no effect on a C# event, so this is
            // harmless when no flow is pending.
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= this.HandleOnDRAVAVANLoginFlowFailure;
            LottoBlastUserLoginUtil.OnLoginFlowSuccess -= this.HandleOnDRAVAVANLoginFlowSuccess;
            base.DisposeSelf();
        }
	}
}
