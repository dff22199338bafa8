/*
 * Runs the TK2D main HUD: chip and token counters that roll toward the user's balances, a profile
 * button showing XP and photo, and buttons for the chip store, token redemption, app menu and
 * profile. User data changes and user switches feed the Update methods, which attach per-frame
 * rollup handlers to one shared UpdateHandle. Message-bus notices hide or show the profile button,
 * refresh the photo, or gate every button through m_AllowInteractions. Setup creates the handle
 * and subscriptions, the slide-in completion attaches button listeners and opens the gate, and
 * DisposeSelf removes all of it.
 */
using UnityEngine;
using DG.Tweening;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Data;
using Altetia.Util;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.Util;

namespace DRAVAVAN.Lotto.UI
{
    public class MainHUDController : BaseLottoTK2DController
    {
        /// <summary>
        /// Chip rollup state: m_Current is the value shown and m_Target is the balance.
        /// m_RollupSpeed is shared with the token rollup, so whichever Update method ran last sets
        /// the speed of both.
        /// </summary>
        private int m_Target;
        private int m_Current;
        private long m_TargetTokens;
        private long m_CurrentTokens;
        private int m_RollupSpeed;
        /// <summary>
        /// False until the slide-in completes; every button handler returns early while it is
        /// false.
        /// </summary>
        private bool m_AllowInteractions;
        private const int ROLLUP_SPEED = 300;
        private const float MAX_ROLLUP_LENGTH = 3f;

        private UpdateHandle m_UpdateHandle;

        private MainHUDContent m_Content;

        public MainHUDController() : base("TK2D HUD", "MainHUD_KProc.prefab", new string[]{"LibraryCommonAssets"})
        {
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();
            m_Content = GetContent<MainHUDContent>();
            // Created before the subscriptions, since Chips and Tokens changes attach handlers to
            // it.
            m_UpdateHandle = UpdateHandle.Create("Blast Main HUD " + m_Content.name);

            AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataOnPropertyChanged;
            AppContent.Instance.OnUserChanged += HandleUserChanged;

            m_Current = AppContent.Instance.UserData.Chips;
            m_Content.ChipsLbl.text = m_Current.ToString("N0");

            m_CurrentTokens = AppContent.Instance.UserData.Tokens;
            m_Content.TokensLbl.text = m_CurrentTokens.ToString("N0");

            // Subscribed at setup rather than in AddListeners, so photo refreshes work before the
            // slide-in and until DisposeSelf.
            Subscriber.Instance.Subscribe("refresh_facebook_status", HandleRefreshFacebook);

            // Publishes icon world positions and a z depth on AppContent for other code. They are
            // captured once here, so later moves such as the PlayIn slide aren't reflected.
            AppContent.Instance.HUDChipIconWorldPosition = m_Content.ChipsIconTransform.position;
            AppContent.Instance.HUDTokenIconWorldPosition = m_Content.TokensIconTransform.position;
            AppContent.Instance.HUDViewSpecificButtonZDepth = m_Content.ViewSpecificZDepthTransform.position.z;
        }

        private void HandleUserDataOnPropertyChanged(object sender, Altetia.Data.BindingEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Chips":
                    UpdateUserChips();
                    break;

                case "Tokens":
                    UpdateUserTokens();
                    break;
                // XP and level changes both only refresh the profile button's XP display.
                case "XP":
                case "Level":
                    UpdateUserXP();
                    break;
                case "IsFacebookConnected":
                case "IsFacebookSuperfan":
                    UpdateFacebookConnected();
                    break;
            }
        }

        private void HandleUserChanged(object sender, System.EventArgs e)
        {
            // Subscribes to the current UserData's bindings and refreshes all four displays for
            // the new user.
            AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataOnPropertyChanged;

            UpdateUserChips();
            UpdateUserTokens();
            UpdateUserXP();
            UpdateFacebookConnected();
        }

        private void HandleRefreshFacebook()
        {
            UpdateFacebookConnected();
        }

        #region Class File

        protected override void PlayIn()
        {
            // Starts 2 world units above the rest position, then after a 0.5 s delay eases back
            // down over 0.5 s. DOKill first stops any running PlayOut tween on the transform.
            Vector3 pos = m_Content.transform.position;
            Vector3 startPos = pos;
            pos.y += 2;
            m_Content.transform.position = pos;
            m_Content.transform.DOKill();
            m_Content.transform.DOMove(startPos, 0.5f, false).SetEase(Ease.OutQuad).SetDelay(0.5f).OnComplete(PlayInComplete);
        }

        protected override void InitAfterPlayInComplete()
        {
            // Sets the rules-and-facts location to the lotto game before the buttons go live.
            AppContent.Instance.RulesAndFactsLocation = RulesAndFactsLocationEnum.LOTTO_GAME;

            AddListeners();
            m_AllowInteractions = true;
        }

        private void AddListeners()
        {
            m_Content.GetMoreChipsBtn.OnPressed += HandleGetMoreChipsBtnOnPressed;
            m_Content.RedeemTokensBtn.OnPressed += HandleRedeemTokensBtnOnPressed;
            m_Content.MenuButton.OnPressed += HandleMenuBtnOnPressed;
            m_Content.ProfileBtn.OnPressed += HandleProfileBtnOnPressed;

            // These four bus subscriptions are made only once the slide-in completes.
            Subscriber.Instance.Subscribe("hide_hud_profile_btn", HandleOnHideProfileBtn);
            Subscriber.Instance.Subscribe("show_hud_profile_btn", HandleOnShowProfileBtn);
            Subscriber.Instance.Subscribe("disable_all_hud_interactions", HandleOnDisableAllHudInteractions);
            Subscriber.Instance.Subscribe("enable_all_hud_interactions", HandleOnEnableAllHudInteractions);
        }

        private void RemoveListeners()
        {
            m_Content.GetMoreChipsBtn.OnPressed -= HandleGetMoreChipsBtnOnPressed;
            m_Content.RedeemTokensBtn.OnPressed -= HandleRedeemTokensBtnOnPressed;
            m_Content.MenuButton.OnPressed -= HandleMenuBtnOnPressed;
            m_Content.ProfileBtn.OnPressed -= HandleProfileBtnOnPressed;

            Subscriber.Instance.Unsubscribe("hide_hud_profile_btn", HandleOnHideProfileBtn);
            Subscriber.Instance.Unsubscribe("show_hud_profile_btn", HandleOnShowProfileBtn);
            Subscriber.Instance.Unsubscribe("disable_all_hud_interactions", HandleOnDisableAllHudInteractions);
            Subscriber.Instance.Unsubscribe("enable_all_hud_interactions", HandleOnEnableAllHudInteractions);
        }

        private void HandleOnDisableAllHudInteractions()
        {
            m_AllowInteractions = false;
        }

        private void HandleOnEnableAllHudInteractions()
        {
            m_AllowInteractions = true;
        }

        private void HandleOnHideProfileBtn()
        {
            m_Content.ProfileBtn.gameObject.SetActive(false);
        }

        private void HandleOnShowProfileBtn()
        {
            m_Content.ProfileBtn.gameObject.SetActive(true);
        }

        private void HandleMenuBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            if (!m_AllowInteractions)
            {
                return;
            }
            // Only opens the menu, and unlike the other buttons issues no hud_interaction_pressed
            // notice.
            AppContent.Instance.ShowAppMenu();
        }

        private void HandleProfileBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            if (!m_AllowInteractions)
            {
                return;
            }

            Subscriber.Instance.Issue("hud_interaction_pressed");
            AppContent.Instance.TrackingManager.TrackEvent("Global_UI_Profile", null, TrackingConstants.SDK_LOTTO_SET);
            AppContent.Instance.ContentManager.Show<ProfileModalController>(new ProfileModalController(), false);
        }

        private void HandleGetMoreChipsBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            if (!m_AllowInteractions)
            {
                return;
            }

            Subscriber.Instance.Issue("hud_interaction_pressed");
            Subscriber.Instance.Issue("get_more_chips_pressed");
            AppContent.Instance.TrackingManager.TrackEvent("Global_UI_GetChips", null, TrackingConstants.SDK_LOTTO_SET);

            // Opens the store on its chips page.
            StoreModalDataVO data = new StoreModalDataVO();
            data.TargetPage = StoreModalDataVO.StorePage.CHIPS;
            AppContent.Instance.ContentManager.Show<StoreModalController>(new StoreModalController(data), false);
        }

        private void HandleRedeemTokensBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            if (!m_AllowInteractions)
            {
                return;
            }

            Subscriber.Instance.Issue("hud_interaction_pressed");

            // The sounds and the navigation event fire before the user check, whatever the
            // outcome.
            AppContent.Instance.AudioManager.PlayUnique("LBBTN2.wav", -1, 0, 0f, null, null);
            AppContent.Instance.AudioManager.PlayUnique("LBCHIP2.wav", -1, 0, 0f, null, null);
			AppContent.Instance.TrackingManager.TrackEvent("Global_UI_Nav_Redeem_Tokens", null, TrackingConstants.SDK_LOTTO_SET);
            // Redemption needs a gold user type and full registration. Anyone else, guests
            // included, goes straight to the login flow with no prompt.
            if (AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_GOLD && AppContent.Instance.UserData.IsFullRegistered)
            {
                AppContent.Instance.TrackingManager.TrackEvent("CatchAll_Redeem", null, TrackingConstants.SDK_LOTTO_SET);
                AppContent.Instance.ShowPrime31Webview(AppContent.Instance.Environment + "redeem?em=" + AppContent.Instance.PendingLocalLoadUserData.EmailAddress + "&gmt=" + AppContent.Instance.UserData.UUID, true);
            }
            else
            {
                LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN(1);
            }
        }

        private void UpdateUserChips()
        {
            m_Target = AppContent.Instance.UserData.Chips;
            float delta = m_Target - m_Current;
            // Same rule as tokens: 300 per second unless that exceeds 3 s, so a gain of 3000 chips
            // gives 1000 per second. This overwrites the speed an ongoing token rollup is using.
            m_RollupSpeed = delta/ROLLUP_SPEED > MAX_ROLLUP_LENGTH ? Mathf.CeilToInt(delta/MAX_ROLLUP_LENGTH) : ROLLUP_SPEED;

            // Remove-then-add keeps a single attachment, so a new change restarts the rollup
            // rather than doubling it.
            m_UpdateHandle.OnUpdate -= HandleOnUpdateChips;
            m_UpdateHandle.OnUpdate += HandleOnUpdateChips;

        }

        private void HandleOnUpdateChips(object _sender, System.EventArgs _args)
        {
            // Truncated per frame: at 300 per second and 60 fps each frame adds 5. A drop snaps to
            // the target on the first frame.
            m_Current += (int)(m_RollupSpeed * Time.deltaTime);
            if (m_Current >= m_Target)
            {
                m_Current = m_Target;
                // Detaches once the target is reached, leaving the token handler running if it is
                // active.
                m_UpdateHandle.OnUpdate -= HandleOnUpdateChips;
            }
            m_Content.ChipsLbl.text = m_Current.ToString("N0");
        }

        private void UpdateUserTokens()
        {
            m_TargetTokens = AppContent.Instance.UserData.Tokens;
            float delta = m_TargetTokens - m_CurrentTokens;
            // Also sets the shared speed used by a running chip rollup.
            m_RollupSpeed = delta/ROLLUP_SPEED > MAX_ROLLUP_LENGTH ? Mathf.CeilToInt(delta/MAX_ROLLUP_LENGTH) : ROLLUP_SPEED;

            m_UpdateHandle.OnUpdate -= HandleOnUpdateTokens;
            m_UpdateHandle.OnUpdate += HandleOnUpdateTokens;
        }

        private void HandleOnUpdateTokens(object _sender, System.EventArgs _args)
        {
            m_CurrentTokens += (int)(m_RollupSpeed * Time.deltaTime);
            if (m_CurrentTokens >= m_TargetTokens)
            {
                m_CurrentTokens = m_TargetTokens;
                m_UpdateHandle.OnUpdate -= HandleOnUpdateTokens;
            }
            m_Content.TokensLbl.text = m_CurrentTokens.ToString("N0");
        }

        private void UpdateUserXP()
        { 
            m_Content.ProfileBtn.UpdateXP();
        }

        private void UpdateFacebookConnected()
        {
			m_Content.ProfileBtn.UpdateProfilePhoto();
        }

        protected override void PlayOut()
        {
            Vector3 pos = m_Content.transform.position;
            // Moves 2 units up from wherever the HUD is now, an offset rather than an absolute
            // spot, over 0.5 s with no delay.
            pos.y += 2;
            m_Content.transform.DOKill();
            m_Content.transform.DOMove(pos, 0.5f, false).SetEase(Ease.InQuad).OnComplete(PlayOutComplete);
        }

        protected override void DisposeSelf()
        {
            // Undoes the setup subscriptions, disposes the rollup handle and removes the listeners
            // attached after the slide-in.
            Subscriber.Instance.Unsubscribe("refresh_facebook_status", HandleRefreshFacebook);
            AppContent.Instance.UserData.Bindings.OnPropertyChanged -= HandleUserDataOnPropertyChanged;
            AppContent.Instance.OnUserChanged -= HandleUserChanged;

            if (m_UpdateHandle != null)
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            RemoveListeners();
            
            base.DisposeSelf();
        }

        #endregion
    }
}
