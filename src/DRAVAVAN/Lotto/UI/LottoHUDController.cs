/*
 * Runs the UGUI token HUD: a counter that rolls toward the user's token balance, a gem for the
 * balance's level, a VIP icon, and the app menu, status and tokens buttons. Setup fetches the
 * content, creates the per-frame UpdateHandle and subscribes to user data. A Tokens change or a
 * user switch then runs UpdateUserTokens, which attaches HandleOnUpdateTokens to that handle, and
 * UpdateUserGem. Buttons are wired only after the slide-in tween finishes, and DisposeSelf
 * detaches everything.
 */
using UnityEngine;
using UnityEngine.UI;
using Altetia.UGUI;
using DG.Tweening;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;
using Altetia.UGUI.Controls;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
    public class LottoHUDController : BaseLottoUGUIController
    {
        private LottoHUDContent m_Content;
        private float m_HudHeight;

        public LottoHUDController() :base ("UGUI HUD", "LottoHUD_KProc.prefab", new string[] {"LibraryLottoHUDAssets"})
        {
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();
            m_Content = GetContent<LottoHUDContent>();

            Vector3 fullScale = AspectRatioUtil.GetFullScale();
            m_Content.Visuals.localScale = fullScale;

            // Created before the subscriptions below, because any Tokens change calls
            // UpdateUserTokens, which attaches to this handle.
            m_UpdateHandle = UpdateHandle.Create("Blast Main HUD " + m_Content.name);

            AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataOnPropertyChanged;
            AppContent.Instance.OnUserChanged += HandleUserChanged;

            m_CurrentTokens = AppContent.Instance.UserData.Tokens;
            m_Content.TokenAmountLbl.text = m_CurrentTokens.ToString("N0");
            // Set only here; neither user data handler refreshes the VIP icon.
            m_Content.VIPIcon.enabled = AppContent.Instance.UserData.CurrentSegments.Contains("CUSTV");

            // Slide distance in anchored units, used as PlayIn's start offset and as PlayOut's
            // target Y.
            m_HudHeight = 100;
            UpdateUserGem();
        }

        private void HandleUserChanged(object sender, System.EventArgs e)
        {
            AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataOnPropertyChanged;

            UpdateUserTokens();
            UpdateUserGem();
        }

        private void HandleUserDataOnPropertyChanged(object sender, Altetia.Data.BindingEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Tokens":
                    UpdateUserTokens();
                    UpdateUserGem();
                    break;
            }
        }

        #region Class File

        protected override void PlayIn()
        {
            // Jumps the visuals up by m_HudHeight and tweens back to the saved Y over 0.5 s.
            // DOKill first stops a running PlayOut tween on the same RectTransform.
            Vector2 pos = m_Content.Visuals.anchoredPosition;
            m_Content.Visuals.anchoredPosition = m_Content.Visuals.anchoredPosition + new Vector2(0, m_HudHeight);

            m_Content.Visuals.DOKill();
            m_Content.Visuals.DOAnchorPosY(pos.y, 0.5f, false).SetEase(Ease.OutQuad).OnComplete(PlayInComplete);
        }

        protected override void InitAfterPlayInComplete()
        {
            // Buttons ignore clicks during the slide-in, since their handlers attach only here.
            AddListeners();
        }

        // Button Events //

        private void HandleAppMenuBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            if (!AppContent.Instance.IsAppMenuShowing())
            {
                AppContent.Instance.ShowAppMenu();
            }
            else
            {
                AppContent.Instance.HideAppMenu();
            }
        }

        private void HandleStatusBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.ShowPrime31Webview(AppContent.Instance.Environment + "rewards?em=" + AppContent.Instance.PendingLocalLoadUserData.EmailAddress + "&gmt=" + AppContent.Instance.UserData.UUID, true);
        }

        private void HandleTokensBtnOnClick(object sedner, UGUIInteractionEventArgs e)
        {
            // Only user type 1 can open the redemption page; any other type is sent to the login
            // flow instead, a guest through the upgrade prompt.
            if (AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_GOLD)
            {
                AppContent.Instance.TrackingManager.TrackEvent("CatchAll_Redeem", null, TrackingConstants.SDK_LOTTO_SET);
                AppContent.Instance.ShowPrime31Webview(AppContent.Instance.Environment + "redeem?em=" + AppContent.Instance.PendingLocalLoadUserData.EmailAddress + "&gmt=" + AppContent.Instance.UserData.UUID, true);
            }
            else if (AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_GUEST)
            {
                // Guests get an error modal offering Facebook login, email sign-up or close,
                // instead of the redemption page.
                AppContent.Instance.ContentManager.Show(new GuestUpgradeErrorController(GenericErrorDataVO.Create()
                    .AddMessage("You must be a registered player to bank or redeem your tokens.")
                    .AddButton("LOG IN WITH FACEBOOK", LottoBlastUserLoginUtil.AfterLoginConnectToFacebook)
                    .AddButton("SIGN UP WITH EMAIL", () => LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN(1))
                    .AddCloseButton()), false);
            }
            else
            {
                LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN(1);
            }
        }

        protected override void PlayOut()
        {
            m_Content.Visuals.DOKill();
            // Targets the absolute Y m_HudHeight, not an offset, so it ends where PlayIn starts
            // only when the resting Y is 0.
            m_Content.Visuals.DOAnchorPosY(m_HudHeight, 0.5f, false).SetEase(Ease.InQuad).OnComplete(PlayOutComplete);
        }

// Listeners //

        private void AddListeners()
        {
            m_Content.AppMenuBtn.OnClick += HandleAppMenuBtnOnClick;
            m_Content.StatusBtn.OnClick += HandleStatusBtnOnClick;
            m_Content.TokensBtn.OnClick += HandleTokensBtnOnClick;
        }

        private void RemoveListeners()
        {
            m_Content.AppMenuBtn.OnClick -= HandleAppMenuBtnOnClick;
            m_Content.StatusBtn.OnClick -= HandleStatusBtnOnClick;
            m_Content.TokensBtn.OnClick -= HandleTokensBtnOnClick;
        }
        #endregion
        #region HUD class

        private long m_TargetTokens;
        private long m_CurrentTokens;
        private int m_RollupSpeed;
        private const int ROLLUP_SPEED = 300;
        private const float MAX_ROLLUP_LENGTH = 3f;

        private UpdateHandle m_UpdateHandle;

        private void UpdateUserTokens()
        {
            m_TargetTokens = AppContent.Instance.UserData.Tokens;
            float delta = m_TargetTokens - m_CurrentTokens;
            // The speed is normally 300 tokens per second, but when that would take over 3 s it
            // becomes delta/3 rounded up. A delta of 1500 gives 500 per second and takes 3 s,
            // while a delta of 600 keeps 300 and takes 2 s. A drop uses 300, and the first update
            // frame snaps to the lower target.
            m_RollupSpeed = delta/ROLLUP_SPEED > MAX_ROLLUP_LENGTH ? Mathf.CeilToInt(delta/MAX_ROLLUP_LENGTH) : ROLLUP_SPEED;

            // Remove-then-add keeps a single attachment, so repeated changes restart the rollup
            // instead of stacking handlers.
            m_UpdateHandle.OnUpdate -= HandleOnUpdateTokens;
            m_UpdateHandle.OnUpdate += HandleOnUpdateTokens;
        }

        private void UpdateUserGem()
        {
            for (int i = 0; i < m_Content.AllGems.Count; i++)
            {
                m_Content.AllGems[i].enabled = false;
            }

            // The scan starts at index 1 and stops at the first threshold the live balance misses,
            // so thresholds must ascend and level 0 is the unchecked fallback. With thresholds 0,
            // 1000 and 5000 and a balance of 3000 tokens, i = 1 passes, i = 2 breaks, and index is
            // 1.
            int index = 0;
            var currentLevels = AppContent.Instance.AppData.DRAVAVANLevels.Levels;
            for (int i = 1; i < currentLevels.Count; i++)
            {
                if (AppContent.Instance.UserData.Tokens >= currentLevels[i].TokenAmount)
                {
                    index = i;
                }
                else
                {
                    break;
                }
            }
            // Reading index 0 needs at least one level, even when the loop never runs.
            AppContent.Instance.LeanplumManager.SetUserAttribute("UCurrentDRAVAVANLevel", currentLevels[index].Name);


            // With fewer gems than levels, a high level shows no gem.
            if (m_Content.AllGems.Count > index)
            {
                m_Content.AllGems[index].enabled = true;
            }
        }

        private void HandleOnUpdateTokens(object _sender, System.EventArgs _args)
        {
            // The step is truncated to whole tokens: 300 per second at 60 fps adds 5 per frame.
            m_CurrentTokens += (int)(m_RollupSpeed * Time.deltaTime);
            // Clamps any overshoot and detaches itself until the next UpdateUserTokens.
            if (m_CurrentTokens >= m_TargetTokens)
            {
                m_CurrentTokens = m_TargetTokens;
                m_UpdateHandle.OnUpdate -= HandleOnUpdateTokens;
            }
            m_Content.TokenAmountLbl.text = m_CurrentTokens.ToString("N0");
        }

        protected override void DisposeSelf()
        {
            AppContent.Instance.UserData.Bindings.OnPropertyChanged -= HandleUserDataOnPropertyChanged;
            AppContent.Instance.OnUserChanged -= HandleUserChanged;

            if (m_UpdateHandle != null)
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            // Runs before m_Content is cleared, because RemoveListeners reads the buttons from it.
            RemoveListeners();
            m_Content = null;

            base.DisposeSelf();
        }

        #endregion
    }
}
