/*
 * Runs the power prize bonus game. The constructor reads the step's config JSON, and after the
 * prefab loads the config colours the labels and InitCups places the prize in a random cup. Once
 * the intro has played, one tap on launch asks the server to play the step; on success the ball
 * rolls along the recorded path for the prize cup. The reward modal's button then raises
 * OnComplete and waits for the next path progress update, shows and hides the progress bar, and
 * clears the view. m_Prize and m_PrizeCupIndex are chosen in InitCups and read by every later
 * step.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using Altetia.Net;
using Altetia.UGUI.Controls;
using Altetia.Util;

using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;

using UnityEngine;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
    /// <summary>
    /// The power prize bonus game: the ball is launched and rolls along a recorded path into the
    /// cup of the prize the server decided; the other cups show filler prizes.
    /// </summary>
    public class ViewPowerBallController : BaseLottoUGUIController
    {
        /// <summary>
        /// Token values for the cups that do not hold the prize; a copy is made per game, so this
        /// array is never changed.
        /// </summary>
        static readonly int[] FAKE_TOKENS = { 50, 100, 150, 200, 250, 300, 400, 500, 750, 1000 };

        ViewPowerBallContent m_Content;
        ViewPowerBallInitData m_Data;
        PowerBallConfigVO m_ConfigVO;
        BallPathManager m_BallPathManager;
        BallPathAnimator m_BallPathAnimator;
        PrizeDataVO m_Prize;
        /// <summary>
        /// The same index picks the cup that displays m_Prize and the recorded path the ball
        /// follows, so the ball always lands in the cup showing the prize.
        /// </summary>
        int m_PrizeCupIndex;

        public event EventHandler OnComplete;

        public ViewPowerBallController(ViewPowerBallInitData _initData) : base("UGUI VIEW",
            AssetConstants.VIEW_POWER_BALL_PREFAB,
            new string[] { AssetConstants.LIBRARY_VIEW_POWER_BALL_GLOW_DEFAULT_ASSETS })
        {
            m_Data = _initData;

            m_ConfigVO = new PowerBallConfigVO();
            // The config comes from the path element's JSON and is read here because
            // InitAfterPrefabLoadComplete needs its colours.
            m_ConfigVO.Serialization.DeserializeFromJSONString(m_Data.LottoPathData.ConfigData);

            m_BallPathManager = new BallPathManager();
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<ViewPowerBallContent>();

            // "_FaceColor" and "_OutlineColor" are properties of the label shaders; setting them
            // on the materials colours every label drawing with them.
            m_Content.PrizeValueLabelMaterial.SetColor("_FaceColor", m_ConfigVO.PrizeLabelFaceColor);
            m_Content.BallLabelMaterial.SetColor("_FaceColor", m_ConfigVO.BallNumberLabelFaceColor);
            m_Content.BallLabelMaterial.SetColor("_OutlineColor", m_ConfigVO.BallNumberLabelOutlineColor);

            // InitCups reads m_Content.BallTargets, so it has to run after GetContent.
            InitCups();
        }

        protected override void PlayIn()
        {
            // Hides the loader LottoPathManager shows while the step loads.
            AppContent.Instance.GenericLoader.HideLoader(null, true);

            // The intro starts half a second late and calls PlayInComplete when it ends.
            m_Content.TransitionManager.StartIntro().SetDelay(0.5f).OnComplete(PlayInComplete);
        }

        protected override void InitAfterPlayInComplete()
        {
            base.InitAfterPlayInComplete();

            // The launch handler is attached only here, so the ball cannot be launched while the
            // intro is still playing.
            m_Content.LaunchBtn.OnClick += HandleLaunchBtnOnClick;

            AppContent.Instance.TrackingManager.TrackEvent(TrackingConstants.LOTTO_PATH_POWER_BALL_START, null, TrackingConstants.SDK_LOTTO_SET);
        }

        protected override void DisposeSelf()
        {
            // Unsubscribing again is harmless when the click already removed the handler, because
            // -= of an absent delegate does nothing.
            m_Content.LaunchBtn.OnClick -= HandleLaunchBtnOnClick;

            // The animator exists only after a successful play call, so it is null when the player
            // left before launching or the call failed.
            if (m_BallPathAnimator != null)
            {
                m_BallPathAnimator.Dispose();
            }

            OnComplete = null;

            base.DisposeSelf();
        }

        /// <summary>
        /// The won prize goes into a random cup; the others get filler token prizes that never
        /// repeat it.
        /// </summary>
        void InitCups()
        {
            LottoPathElementDataVO path = m_Data.LottoPathData;
            // A winner gets cash worth the prize's dollar value; any other player gets tokens
            // worth the IWE prize value.
            m_Prize = path.IsWinner
                ? new PrizeDataVO { Type = PrizeType.Cash, Value = path.Prize.DollarValue }
                : new PrizeDataVO { Type = PrizeType.Tokens, Value = path.IWEPrizeVO.PrizeValue };

            List<int> fakeTokens = new List<int>(FAKE_TOKENS);
            // Remove drops only the first equal value and ignores the prize type. For example, a
            // 100 cash prize also removes the 100 token filler, while a 25 prize removes nothing.
            fakeTokens.Remove(m_Prize.Value);

            // The upper bound is exclusive, so the index runs from 0 to Count - 1.
            m_PrizeCupIndex = UnityEngine.Random.Range(0, m_Content.BallTargets.Count);
            for (int i = 0; i < m_Content.BallTargets.Count; i++)
            {
                // Fillers are drawn with RemoveAtRandom from the pool that already lost the prize
                // value.
                m_Content.BallTargets[i].Data = i == m_PrizeCupIndex ? m_Prize : new PrizeDataVO { Type = PrizeType.Tokens, Value = fakeTokens.RemoveAtRandom() };
            }
        }

        void HandleLaunchBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            // Detaching first makes later taps do nothing while the service call runs, so the step
            // is played at most once.
            m_Content.LaunchBtn.OnClick -= HandleLaunchBtnOnClick;

            AppContent.Instance.AudioManager.Play("LBBTN2.wav", -1);

            PlayLottoPathBonusGameService service = new PlayLottoPathBonusGameService(AppContent.Instance.UserData.UUID,
                AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_Data.LottoPathData.SetItemID);
            service.Call(HandlePlayBonusGameSuccess, HandlePlayBonusGameFailure);
        }

        void HandlePlayBonusGameSuccess(object sender, RESTServiceEventArgs e)
        {
            AppContent.Instance.TrackingManager.TrackEvent(TrackingConstants.LOTTO_PATH_POWERPRIZEBONUSGAME_SUBMIT_SUCCESS.Replace("TRACKING_NAME", m_Data.LottoPathData.TrackingName), null, TrackingConstants.SDK_LOTTO_SET);

            // m_PrizeCupIndex picks the path that ends in the cup InitCups gave the prize to.
            m_BallPathAnimator = new BallPathAnimator(m_Content.Ball, m_BallPathManager.GetPathForCupIndex(m_PrizeCupIndex), m_Content.BallContainer.rect);
            // The handler is attached before Start so completion cannot be missed.
            m_BallPathAnimator.OnComplete += HandleBallPathComplete;
            m_BallPathAnimator.Start();
        }

        void HandlePlayBonusGameFailure(object sender, RESTServiceEventArgs e)
        {
            AppContent.Instance.TrackingManager.TrackEvent(TrackingConstants.LOTTO_PATH_POWERPRIZEBONUSGAME_SUBMIT_FAIL.Replace("TRACKING_NAME", m_Data.LottoPathData.TrackingName), null, TrackingConstants.SDK_LOTTO_SET);

            AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
                .AddHeader("POWER PRIZE")
                .AddMessage("Unable to play the game. Please check your connection and try again.")
                .AddButton("OK", Manager.LottoPathManager.ShowMainMenu), null);
        }

        /// <summary>
        /// The ball is in the prize's cup: the prize is shown and, on its button, credited and the
        /// path goes on.
        /// </summary>
        void HandleBallPathComplete(object sender, EventArgs e)
        {
            // The handler detaches itself, so the reward is shown once.
            m_BallPathAnimator.OnComplete -= HandleBallPathComplete;
            m_Content.WinParticles.Play();

            RewardErrorDataVO rewardVO = RewardErrorDataVO.Create();
            // The prize type chosen in InitCups decides the copy and the reward type. Cash is used
            // only when the path says the player is a winner.
            if (m_Prize.Type == PrizeType.Cash)
            {
                AppContent.Instance.TrackingManager.TrackEvent(TrackingConstants.LOTTO_PATH_POWER_BALL_CASH, null, TrackingConstants.SDK_LOTTO_SET);
                rewardVO
                    .AddHeader(CopyConstants.CP_REWARD_ERROR_CASH_HEADER, true)
                    .AddMessage(CopyConstants.CP_REWARD_ERROR_CASH_MESSAGE, true)
                    .AddButton(CopyConstants.CP_REWARD_ERROR_BUTTON_CONTINUE, HandleRewardComplete, true)
                    .AddReward(m_Prize.Value, RewardTypeConstants.REWARD_TYPE_CASH);
            }
            else
            {
                AppContent.Instance.TrackingManager.TrackEvent(TrackingConstants.LOTTO_PATH_POWER_BALL_TOKENS, null, TrackingConstants.SDK_LOTTO_SET);
                rewardVO
                    .AddHeader(CopyConstants.CP_REWARD_ERROR_TOKENS_HEADER, true)
                    .AddMessage(CopyConstants.CP_REWARD_ERROR_TOKENS_MESSAGE, true)
                    .AddSubMessage(CopyConstants.CP_REWARD_ERROR_TOKENS_SUBMESSAGE, true)
                    .AddButton(CopyConstants.CP_REWARD_ERROR_BUTTON_OKAY, HandleRewardComplete, true)
                    .AddReward(m_Prize.Value, RewardTypeConstants.REWARD_TYPE_TOKENS);
            }

            AppContent.Instance.ShowRewardError(rewardVO);
        }

        /// <summary>
        /// The subscription comes before OnComplete because LottoPathManager's handler for it
        /// starts the reload that raises OnPathProgressUpdated.
        /// </summary>
        void HandleRewardComplete()
        {
            AppContent.Instance.LottoPathManager.OnPathProgressUpdated += HandlePathProgressUpdated;

            OnComplete.Dispatch(this);
        }

        void HandlePathProgressUpdated(object sender, EventArgs e)
        {
            // This is a one-shot subscription, so only the first update after the reward shows the
            // bar.
            AppContent.Instance.LottoPathManager.OnPathProgressUpdated -= HandlePathProgressUpdated;

            AppContent.Instance.ProgressBarHUDController.ShowProgressBar(HandleProgressBarShowComplete);
        }

        void HandleProgressBarShowComplete()
        {
            // ClearSelf runs only after the progress bar has been shown and hidden again.
            AppContent.Instance.ProgressBarHUDController.HideProgressBar(ClearSelf);
        }
    }
}
