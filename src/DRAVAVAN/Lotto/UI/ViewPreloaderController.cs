/*
 * Runs the startup loading screen. Once the prefab has loaded, it caches the content view, clears
 * the labels, scales the visuals and starts a looping ball animation. Once the play-in finishes,
 * it builds one long chain of startup commands and runs them in order. Four of those commands
 * report progress through callbacks. Each callback stores its fraction and recomputes a weighted
 * percentage, which updates the label and marks ball elements as final in 20-point steps. The
 * handlers write to the cached content, so they depend on InitAfterPrefabLoadComplete having run
 * first.
 */
using System;
using UnityEngine;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Command;
using Altetia.Command;
using Altetia.AssetManagement;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
    public class ViewPreloaderController : BaseLottoUGUIController
    {
        /// <summary>
        /// Values passed to the ball animation. The first ball gets them negated and the last ball
        /// gets them as they are.
        /// </summary>
        private const float BALL_ROTATION = 45f;
        private const float SHADOW_DISTANCE = 53f;

        #region Member Properties

        private SequentialCommand m_PreloadSequenceCommand;
        private ViewPreloaderContent m_Content;

        /// <summary>
        /// Latest value reported by each progress-reporting command. They stay at zero until that
        /// command reports, and UpdateVisualProgress combines all four.
        /// </summary>
        private float m_FacebookProgress;
        private float m_ServerDataProgress;
        private float m_InitialBundlesProgress;
        private float m_SceneLoadProgress;

        private int m_BallElementCount;
        /// <summary>
        /// Index of the last ball element, used by ShowLoaderEndless. It is set from the ball count
        /// before the animation starts.
        /// </summary>
        private int m_BallElementFinalIndex;

        private InitCopyCommand m_InitCopyCommand;
        private LoadSceneCommand m_LoadSceneCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// The base controller receives a label, the prefab name and three library names. The
        /// constructor also records the current real time as LastOutOfChipsTime and starts the menu
        /// track.
        /// </summary>
        public ViewPreloaderController() : base("UGUI VIEW", "ViewPreloader_KProc.prefab", new string[] { "LibraryAudioCommon", "LibraryIntialPreloaderAssets", "LibraryGenericLoaderAssets" })
        {
            AppContent.Instance.LastOutOfChipsTime = Time.realtimeSinceStartup;
            AppContent.Instance.MusicPlayer.PlayTrack("MenuMusic.wav");
        }

        #endregion

        #region Inherited Methods

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            //Cache Content
            m_Content = GetContent<ViewPreloaderContent>();
            // The label shows 1% until the first progress callback overwrites it with the computed
            // value.
            m_Content.LoadingLbl.text = "LOADING 1%";
            m_Content.AboveHeaderLbl.text = String.Empty;
            m_Content.HeaderLbl.text = String.Empty;
            m_Content.BelowHeaderLbl.text = String.Empty;

            //Scale Visuals and BottomEffects
            Vector3 fullScale = AspectRatioUtil.GetFullScale();
            m_Content.Visuals.localScale = fullScale;
            m_Content.BottomEffects.localScale = fullScale;

            // Count and final index are read once here, so later changes to BallElements are not
            // reflected.
            m_BallElementCount = m_Content.BallElements.Count;
            m_BallElementFinalIndex = m_BallElementCount - 1;
            ResetBallElements();

            // The loop starts here, so the balls animate during the play-in, before any command
            // runs.
            ShowLoaderEndless(0.25f);
        }

        protected override void InitAfterPlayInComplete()
        {
            // The shared loader and blocker are created and stored on AppContent before the
            // command chain starts.
            AppContent.Instance.GenericLoader = AppContent.Instance.ContentManager.Show((new GenericLoaderController()));
            AppContent.Instance.GenericBlocker = AppContent.Instance.ContentManager.Show(new GenericBlockerController());

            //Create website AppStatsHex
            WebviewAppStatsVO appStatsVo = new WebviewAppStatsVO();
            appStatsVo.Platform = "android";
            appStatsVo.AppVersion = AppContent.Instance.BuildNumber;
            appStatsVo.DeviceModel = SystemInfo.deviceModel;
            appStatsVo.OperatingSystem = SystemInfo.operatingSystem;
            string appStatsJSONString = appStatsVo.Serialization.SerializeToJSONString();

            // Hex-encodes the UTF-8 JSON. BitConverter gives pairs such as "7B-22" for the bytes
            // of `{"`, and removing the dashes leaves "7B22".
            byte[] byteArr = System.Text.Encoding.UTF8.GetBytes(appStatsJSONString);
            string hexString = BitConverter.ToString(byteArr);
            hexString = hexString.Replace("-", "");
            AppContent.Instance.AppStatsHex = hexString;
                
            //Create Preload Command Sequence
            m_PreloadSequenceCommand = new SequentialCommand();
            // Server data loads first. Its callback feeds 5% of the overall progress.
            m_PreloadSequenceCommand.AppendCommand(new LoadServerDataCommand(HandleLoadServerDataProgress));

            m_InitCopyCommand = new InitCopyCommand();
            // When the copy command finishes, the header labels are filled with localized text.
            // Until then they stay empty.
            m_InitCopyCommand.OnComplete += HandleOnInitCopyCommandComplete;
            m_PreloadSequenceCommand.AppendCommand(m_InitCopyCommand);
            m_PreloadSequenceCommand.AppendCommand(new InitTrackingManagerCommand());
            m_PreloadSequenceCommand.AppendCommand(new CheckBuildNumbersCommand());
            m_PreloadSequenceCommand.AppendCommand(new InitFacebookCommand(HandleInitFacebookProgress));
            m_PreloadSequenceCommand.AppendCommand(new InitGoogleConversionTrackingCommand());
            m_PreloadSequenceCommand.AppendCommand(new InitPushNotificationsCommand());
            m_PreloadSequenceCommand.AppendCommand(new LoadLocalUserDataCommand());
            m_PreloadSequenceCommand.AppendCommand(new HandleAppsFlyerENCSSOCommand());
            m_PreloadSequenceCommand.AppendCommand(new HandleLaunchURLLoginCommand());
            m_PreloadSequenceCommand.AppendCommand(new LoadLocalPartialWinsCommand());
            m_PreloadSequenceCommand.AppendCommand(new CheckForPromoKeysCommand());

            // Kept in a field so that its completion can be tracked. Scene loading reports
            // progress that is weighted at 5%.
            m_LoadSceneCommand = new LoadSceneCommand("SceneMain", HandleSceneLoadProgress);
            m_LoadSceneCommand.OnComplete += HandleLoadSceneCommandComplete;
            m_PreloadSequenceCommand.AppendCommand(m_LoadSceneCommand);

            m_PreloadSequenceCommand.AppendCommand(new WipeCachedBundlesCommand());  //Note that the wipe has to run after the LoadSceneCommand. If it runs before it, the manifest data does not exist to determine if the file should be wiped
            m_PreloadSequenceCommand.AppendCommand(new DownloadInitialBundlesCommand(HandleDownloadInitialBundlesProgress)); //Note that the WipeCachedBundlesCommand has to be run before the DownloadInitialBundles, because there is code in DownloadInitialBundle that relies on the wiping
            m_PreloadSequenceCommand.AppendCommand(new InitPlacementCommand());
            m_PreloadSequenceCommand.AppendCommand(new InitTRUSTeCommand());
            m_PreloadSequenceCommand.AppendCommand(new EnterIntoAppCommand());
            // Subscribed before Execute, so the sequence is released on completion and is not left
            // for DisposeSelf.
            m_PreloadSequenceCommand.OnComplete += HandlePreloadSequenceComplete;

            //Start
            m_PreloadSequenceCommand.Execute();
        }

        private void HandlePreloadSequenceComplete(object sender, EventArgs e)
        {
            // Clearing the field means a later DisposeSelf skips a second Dispose call.
            m_PreloadSequenceCommand.Dispose();
            m_PreloadSequenceCommand = null;
        }

        private void HandleOnInitCopyCommandComplete(object sender, EventArgs e)
        {
            m_Content.AboveHeaderLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_PRELOADER_ABOVE_HEADER");
            m_Content.HeaderLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_PRELOADER_HEADER");
            m_Content.BelowHeaderLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_PRELOADER_BELOW_HEADER");
        }

        private void HandleLoadSceneCommandComplete(object sender, EventArgs e)
        {
            AppContent.Instance.TrackingManager.TrackEvent("LoadMainScene", null, TrackingConstants.SDK_LOTTO_SET);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Each progress handler overwrites one stored value and recomputes the whole display. The
        /// order in which commands report therefore does not matter.
        /// </summary>
        private void HandleSceneLoadProgress(float _progress)
        {
            m_SceneLoadProgress = _progress;
            UpdateVisualProgress();
        }

        private void HandleDownloadInitialBundlesProgress(float _progress)
        {
            m_InitialBundlesProgress = _progress;
            UpdateVisualProgress();
        }

        void HandleInitFacebookProgress(float _progress)
        {
            m_FacebookProgress = _progress;
            UpdateVisualProgress();
        }

        void HandleLoadServerDataProgress(float _progress)
        {
            m_ServerDataProgress = _progress;
            UpdateVisualProgress();
        }

        #endregion

        #region Animation

        private Sequence AnimateBall(int index, float direction, float shadowDistance)
        {
            return m_Content.BallElements[index].Animate(direction, shadowDistance);
        }

        private void ShowLoaderEndless(float _delay = 0f)
        {
            // Animates the first ball, then the last ball with the opposite sign, then calls
            // itself again. Each step is chained through OnComplete, so the loop has no end
            // condition in this class. Index 0 requires at least one ball element.
            AnimateBall(0, -BALL_ROTATION, -SHADOW_DISTANCE).OnComplete(() =>
            {
                AnimateBall(m_BallElementFinalIndex, BALL_ROTATION, SHADOW_DISTANCE).OnComplete(() => { ShowLoaderEndless(0.0f); });
            });
        }

        private void ResetBallElements()
        {
            for (int i = 0; i < m_Content.BallElements.Count; i++)
            {
                m_Content.BallElements[i].Reset();
            }
        }
        #endregion

        #region Helpers
        

        private void UpdateVisualProgress()
        {
            // The weights sum to 1.0: server, Facebook and scene each count 5%, and initial
            // bundles count 85%. For example, if the first three are at 1 and bundles at 0.4, then
            // 0.15 + 0.34 = 0.49, and the label reads "LOADING 49%".
            float progress = m_ServerDataProgress * 0.05f + m_FacebookProgress * 0.05f + m_SceneLoadProgress * 0.05f + m_InitialBundlesProgress * 0.85f;
            m_Content.LoadingLbl.text = "LOADING " + (progress * 100.0f).ToString("N0") + "%";


            float loading_percent = (progress * 100);
            // The thresholds sit just below each multiple of 20, so a sum that lands a hair under
            // 20 from float error still enables ball 0. Indices 0 to 3 require at least four ball
            // elements.
            if (loading_percent > 19.999f)
            {
                m_Content.BallElements[0].SetEnabledFinal();
            }

            if (loading_percent > 39.999f)
            {
                m_Content.BallElements[1].SetEnabledFinal();
            }

            if (loading_percent > 59.999f)
            {
                m_Content.BallElements[2].SetEnabledFinal();
            }

            if (loading_percent > 79.999f)
            {
                m_Content.BallElements[3].SetEnabledFinal();
            }

            // At 100% every ball is finalized, including any beyond index 3. Repeated calls simply
            // call SetEnabledFinal again.
            if (loading_percent >= 100)
            {
                for (int i = 0; i < m_BallElementCount; i++)
                {
                    m_Content.BallElements[i].SetEnabledFinal();
                }
            }

        }

        #endregion

        #region Dispose Handling
        /// <summary>
        /// Disposes the command chain only if it has not already completed and cleared itself. Then
        /// it drops the content reference before the base cleanup runs.
        /// </summary>
        protected override void DisposeSelf()
        {
            if (m_PreloadSequenceCommand != null) {
                m_PreloadSequenceCommand.Dispose();
                m_PreloadSequenceCommand = null;
            }

            m_Content = null;

            base.DisposeSelf();
        }
        #endregion

    }
}
