/*
 * Runs the daily token bonus prompt. Once the prefab loads, it fills each day element from the
 * config table and sets the greeting. When the intro finishes, it animates the days up to the
 * user's streak and rolls the banked total up to the bonus. When the prompt finishes leaving, or
 * the app pauses, it credits the tokens and sends a claim to the server. A flag keeps that credit
 * to one per controller.
 */
using DG.Tweening;
using LitJson;
using Altetia.Core;
using Altetia.Net;
using Altetia.UGUI.Controls;
using Altetia.Util;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class DailyTokenBonusPromptController : AbstractPromptController
    {
        private DailyTokenBonusPromptContent m_Content;
        /// <summary>
        /// Carries the bonus amount and the consecutive-day streak; the constructor casts its
        /// argument to this type, so any other object throws InvalidCastException there.
        /// </summary>
        private DailyRewardBonusVO m_DataVO;

        private int m_TokenReward;

        /// <summary>
        /// Guards RewardUser, which both a pause and the end of the play-out call; only the first
        /// call credits tokens and calls the claim service.
        /// </summary>
        private bool m_HasRewarded;

        public DailyTokenBonusPromptController(object _data) : base("UGUI PROMPT", "DailyTokenBonusPrompt_KProc.prefab", new string[]{ "LibraryAudioExternalCommon", "LibraryL22DailyTokenBonusAssets"})
        {
            m_DataVO = (DailyRewardBonusVO)_data;
            m_HasRewarded = false;
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();
            m_Content = GetContent<DailyTokenBonusPromptContent>();
            m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();
            ContentVisuals = m_Content.Visuals;
            ScreenHeight = m_Content.GetComponent<RectTransform>().sizeDelta.y;

            m_TokenReward = m_DataVO.BonusAmount;
            m_Content.BankedTokenAmountLbl.text = "0 Tokens!";

            // Element i takes config entry i + 1, so the config needs an entry for every day from
            // 1 up to the element count.
            for (int i = 0; i < m_Content.DailyTokenBonusDayElements.Count; i++)
            {
                DailyTokenBonusDayElement element = m_Content.DailyTokenBonusDayElements[i];
                element.Init(AppContent.Instance.AppData.Config.DailyRewardTokenBonus[i + 1].ToString("N0"));
            }

            UpdateWelcomeMessage();
            // Removed in DisposeSelf; a pause while the prompt is open credits the reward early.
            KApplication.OnAppPaused += HandleOnAppPaused;
        }

        protected override void PlayInComplete()
        {
            // The streak is 1-based. With 3 days, index 2 is highlighted, indices 0 and 1 show as
            // past, and each element starts 0.5 s after the one before it.
            int selectedIndex = m_DataVO.UserConsecutiveDays - 1;
            for (int i = 0; i < m_Content.DailyTokenBonusDayElements.Count; i++)
            {
                DailyTokenBonusDayElement element = m_Content.DailyTokenBonusDayElements[i];
                element.Animate(0.5f * i, i == selectedIndex, i < selectedIndex);
            }

            // Listeners attach only after the intro, so the buttons do nothing while the prompt
            // plays in.
            RollAmount();
            AddListeners();
            base.PlayInComplete();
        }

        private void UpdateWelcomeMessage()
        {
            Dictionary<string, string> parsingVars = new Dictionary<string, string>();
            parsingVars.Add("cv_name", AppContent.Instance.PendingLocalLoadUserData.HasActualFullName() ? AppContent.Instance.PendingLocalLoadUserData.FirstName : string.Empty);
            m_Content.MessageLabel.text = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_20_DAILY_TOKEN_BONUS_MESSAGE", null), parsingVars);
        }

        private void RollAmount()
        {
            int totalAmount = 0;

            // Counts from 0 to the reward over 0.5 s per streak day, in step with the staggered
            // day animations; 3 days gives 1.5 s. The id lets DisposeSelf kill the tween.
            DOTween.To(() => { return totalAmount; }, (value) => { totalAmount = value; }, m_TokenReward, 0.5f * m_DataVO.UserConsecutiveDays).SetEase(Ease.OutQuad).SetId(this).OnUpdate(() =>
            {
                m_Content.BankedTokenAmountLbl.text = totalAmount.ToString("N0") + " Tokens!" ;
            });
        }

        private void RewardUser()
        {
            if(!m_HasRewarded)
            {
                AppContent.Instance.TrackingManager.TrackEvent("BIG_WIN_COLLECTED_TOKENS", null, TrackingConstants.SDK_LOTTO_SET);
                // Tokens are added locally before the server call, and the flag is set at once, so
                // a second call cannot credit again while the request is pending.
                AppContent.Instance.UserData.Tokens += m_TokenReward;
                m_HasRewarded = true;

                var claimBonusService = new ClaimDailyBonusService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress);
                claimBonusService.Call(HandleDailyBonusOnSuccess, HandleDailyBonusOnFailure, null, true);
            }
        }

        private void HandleDailyBonusOnSuccess(System.Object sender, RESTServiceEventArgs e)
        {

        }

        private void HandleDailyBonusOnFailure(object sender, RESTServiceEventArgs e)
        {
            // A failed claim ends in a fatal error, and the local token credit stays in place.
            AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR", false).AddMessage("Unable the Sync with Server", false), null, null, "HandleDailyBonusOnFailure", true, false);
        }

        private void HandleOnAppPaused(object sender, EventArgs e)
        {
            RewardUser();
        }

        private void HandleCollectBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            HandleButtonOnClick();
        }

        private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            HandleButtonOnClick();
        }

        private void HandleButtonOnClick()
        {
            AppContent.Instance.AudioManager.Play("LBBTN2.wav", -1, 0, 0f, null);
            ClearSelf();
        }

        protected override void PlayOut()
        {
            base.PlayOut();
            // Dropping the handlers as soon as play-out starts stops a second click from clearing
            // the prompt again.
            RemoveListeners();
        }

        protected override void PlayOutComplete()
        {
            RewardUser();
            base.PlayOutComplete();
        }

        private void AddListeners()
        {
            m_Content.CollectBtn.OnClick += HandleCollectBtnOnClick;
            m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
        }

        private void RemoveListeners()
        {
            m_Content.CollectBtn.OnClick -= HandleCollectBtnOnClick;
            m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
        }

        protected override void DisposeSelf()
        {
            // Removing handlers that PlayOut already removed does nothing for C# events, so this
            // also covers disposal without a play-out.
            RemoveListeners();
            KApplication.OnAppPaused -= HandleOnAppPaused;
            DOTween.Kill(this);
            m_Content = null;
            base.DisposeSelf();
        }
    }
}
