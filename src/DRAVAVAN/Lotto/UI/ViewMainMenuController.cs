/*
 * Runs the main menu screen, which shows either the lotto-card game or the blast game, plus a
 * timed bonus scratch-card offer. During preload, PreloadContentHook adds a loader, a pending
 * promo key fetch, an optional badge image fetch and a lotto path check to the base asset command.
 * Their completion handlers store results in fields that InitAfterPrefabLoadComplete and
 * InitAfterPlayInComplete read later. After the intro animation, a chain of startup checks and
 * promo commands runs, and button and swipe listeners are attached only when that chain completes.
 * A per-frame update handle drives the scratch-card countdown and, while lotto cards are
 * unavailable, the new-cards countdown. DisposeSelf unsubscribes events, kills tweens and releases
 * the three particle render textures.
 */
using DG.Tweening;
using Altetia.Command;
using Altetia.Data;
using Altetia.UGUI.Controls;
using Altetia.DelayedExecution;
using Altetia.Util;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Lotto.AppMenu;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Switches between a lotto view and a blast view, either by button or by horizontal swipe, and
    /// launches the chosen game.
    /// </summary>
    public class ViewMainMenuController : BaseLottoUGUIController
    {
        /// <summary>
        /// Swipe threshold in screen pixels: 20 when the asset multiplier is exactly 1, otherwise
        /// 40 (see InitAfterPrefabLoadComplete).
        /// </summary>
        private const float DISTANCE_FROM_POINTER_1X = 20f;
        private const float DISTANCE_FROM_POINTER_2X = 40f;
        private const float MENU_DISTANCE = 1500f;

        // ------------------------------------------------------------
        // PRIVATE VARS
        // ------------------------------------------------------------
        private ViewMainMenuContent m_Content;
        private AppMenuItemVO m_TestCell;
        /// <summary>
        /// Kept as a field so HandlePendingPromoKeysComplete can copy its results and
        /// InitAfterPlayInComplete can read UserNeedsUpgrade; HandleStartUp and OnLoginFlowSuccess
        /// set it to null.
        /// </summary>
        private HandlePendingPromoKeysCommand m_HandlePendingPromoKeysCommand;
        /// <summary>
        /// Filled when the promo key command completes, then consumed and set to null in
        /// InitAfterPlayInComplete.
        /// </summary>
        private List<PromoLaunchActivityVO> m_PromoLaunchActivities;
        private List<PromoTransactionVO> m_PromoTransactions;
        /// <summary>
        /// Built in InitAfterPlayInComplete, run by HandleStartUp, and disposed in
        /// HandleStartUpChecksComplete.
        /// </summary>
        private SequentialCommand m_StartUpChecks;

        /// <summary>
        /// Copy of LottoPathManager.IsPathActive as of the last UpdateMode call; it decides the
        /// starting view and whether switching views is allowed.
        /// </summary>
        private bool m_IsLottoCardAvailable;
        /// <summary>
        /// True while the lotto view is on screen; it is set by PlayIn and flipped when each swipe
        /// transition completes.
        /// </summary>
        private bool m_IsLottoGameView;
        /// <summary>
        /// Blocks swipes until the intro finishes and again while a view transition is running.
        /// </summary>
        private bool m_IsGameViewTransitionComplete;

        private Vector2 m_StartDragPosition;
        /// <summary>
        /// Allows only one view switch per press; HandleSwipeAreaOnDragging clears it once a switch
        /// starts.
        /// </summary>
        private bool m_CanSwipe;
        private float m_DistanceFromPointer;

        /// <summary>
        /// Created in InitAfterPrefabLoadComplete; the scratch-card handler is always subscribed,
        /// and HandleOnUpdate is subscribed only while lotto cards are unavailable.
        /// </summary>
        private UpdateHandle m_UpdateHandle;

        /// <summary>
        /// Created in SetupParticles and released in DisposeSelf once the cameras no longer target
        /// them.
        /// </summary>
        private RenderTexture m_SparkleParticleRenderTexture;
        private RenderTexture m_BGParticleRenderTexture;
        private RenderTexture m_CardsParticleRenderTexture;

        private GetMainMenuImageCommand m_GetMainMenuImageCommand;
        /// <summary>
        /// Stays null when the dynamic image feature is off or no image arrived, and in that case
        /// the badge image is hidden.
        /// </summary>
        private Texture2D m_MainMenuImage;

        /// <summary>
        /// Once this is true, HandleBonusScratchCardUpdate does no further work, so the offer stays
        /// open for the life of this view.
        /// </summary>
        private bool m_IsScratchCardsEnabled;
        /// <summary>
        /// Chooses between the full intro and just re-enabling the fan when the scratch cards
        /// become available.
        /// </summary>
        private bool m_HasShownScratchCards;

        // ------------------------------------------------------------
        // CONSTRUCTOR
        // ------------------------------------------------------------
        public ViewMainMenuController() : base("UGUI VIEW", "ViewMainMenu_KProc.prefab", new string[] { "LibraryViewMainMenuAssets" }) { }

        // ------------------------------------------------------------
        // OVERRIDE 
        // ------------------------------------------------------------
        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            // Every later step reads m_Content, so it must be fetched before them.
            m_Content = GetContent<ViewMainMenuContent>();

            // A multiplier of 1 gives a 20-pixel swipe threshold; any other value, such as 2,
            // gives 40.
            m_DistanceFromPointer = Altetia.AssetManagement.AssetManager.Instance.CurrentAssetMode.AssetMultiplier == 1f ? DISTANCE_FROM_POINTER_1X : DISTANCE_FROM_POINTER_2X;

            SetupAspectRatio();

            // Both subscriptions are removed again in DisposeSelf.
            AppContent.Instance.OnUserChanged += HandleUserChanged;
            AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataBindingsChanged;
            UpdateWelcomeText();

            m_Content.LottoGamePlayLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_LOTTO_GAME_PLAY");
            m_Content.BlastGamePlayLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_BLAST_GAME_PLAY");
            // Formats with two decimals and group separators for the current culture, e.g. 1234.5
            // becomes "$1,234.50" with a comma-grouping culture.
            m_Content.PowerPrizeJackpotAmountLbl.text = "$" + AppContent.Instance.LottoPathManager.PowerPrizeAmount.ToString("N2");

            // m_MainMenuImage was filled during preload by HandleGetMainMenuImageCommandComplete,
            // so it can be non-null only when the same config flag was on at that time.
            if (AppContent.Instance.AppData.Config.IsMainMenuDynamicImageEnabled && m_MainMenuImage != null)
            {
                m_Content.BadgeImg.texture = m_MainMenuImage;
                Vector2 sizeDelta = m_Content.BadgeImg.rectTransform.sizeDelta;

                float resizeRatio;
                // Scales by the longer side to keep the aspect ratio, e.g. a 200x100 box with a
                // 400x300 image gives ratio 200/400 = 0.5 and a 200x150 badge.
                if (m_MainMenuImage.width > m_MainMenuImage.height)
                {
                    resizeRatio = sizeDelta.x / m_MainMenuImage.width;
                }
                else
                {
                    resizeRatio = sizeDelta.y / m_MainMenuImage.height;
                }
                m_Content.BadgeImg.rectTransform.sizeDelta = new Vector2(m_MainMenuImage.width * resizeRatio, m_MainMenuImage.height * resizeRatio);
            }
            else
            {
                // With no image, the badge is hidden instead of showing an empty texture.
                m_Content.BadgeImg.gameObject.SetActive(false);
            }

            //bonus scratch card
            m_Content.CardsAmountLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_SCRATCH_CARD_AMOUNT");
            m_Content.ScratchCardUnlockLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_SCRATCH_CARD_UNLOCK_DESC");
            m_Content.ScratchCardUnlockedLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_SCRATCH_CARD_UNLOCKED_DESC");
            // Must exist before UpdateMode runs, because UpdateMode subscribes and unsubscribes
            // HandleOnUpdate on it.
            m_UpdateHandle = UpdateHandle.Create("View Main");
            // Runs every frame for the life of this view; the handler itself returns early after
            // disposal or while there is no user data.
            m_UpdateHandle.OnUpdate += HandleBonusScratchCardUpdate;

            // Removed in DisposeSelf; every availability change re-runs UpdateMode.
            AppContent.Instance.LottoPathManager.OnAvailabilityChange += HandleLottoPathOnAvailabilityChange;

            // Sets m_IsLottoCardAvailable, which InitializeTransitionManagers and PlayIn depend
            // on, so the order here matters.
            UpdateMode();

            SetupParticles();

            InitializeTransitionManagers();
        }

        #region User Event Handlers
        /// <summary>
        /// A new user brings new user data, so its bindings are subscribed and the welcome name is
        /// refreshed.
        /// </summary>
        private void HandleUserChanged(object sender, EventArgs e)
        {
            AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataBindingsChanged;
            UpdateWelcomeText();
        }

        private void HandleUserDataBindingsChanged(object sender, BindingEventArgs e)
        {
            // Only a change of IsFullRegistered affects the welcome text; other properties are
            // ignored.
            switch (e.PropertyName)
            {
                case ("IsFullRegistered"):
                    UpdateWelcomeText();
                    break;
            }
        }
        #endregion

        // ------------------------------------------------------------
        // PROTECTED : CALLED FROM BASE
        // ------------------------------------------------------------
        protected override void PreloadContentHook(SequentialCommand _contentRequiredAssetsCommand, Altetia.AssetManagement.LibraryHandle _libraryHandle)
        {
            // Loader
            _contentRequiredAssetsCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));

            // Get the user's pending promo keys
            m_HandlePendingPromoKeysCommand = new HandlePendingPromoKeysCommand();
            // The handler copies the command's Transactions and LaunchActivities into fields for
            // use after the intro.
            m_HandlePendingPromoKeysCommand.OnComplete += HandlePendingPromoKeysComplete;
            // Appended after the loader, which was inserted at index 0, so the loader is shown
            // before any fetch begins.
            _contentRequiredAssetsCommand.AppendCommand(m_HandlePendingPromoKeysCommand);

            // The image is fetched only when the dynamic image flag is on;
            // InitAfterPrefabLoadComplete checks the same flag before using it.
            if (AppContent.Instance.AppData.Config.IsMainMenuDynamicImageEnabled)
            {
                m_GetMainMenuImageCommand = new GetMainMenuImageCommand();
                m_GetMainMenuImageCommand.OnComplete += HandleGetMainMenuImageCommandComplete;
                _contentRequiredAssetsCommand.AppendCommand(m_GetMainMenuImageCommand);
            }

            // Runs last in the preload chain, before the prefab init reads IsPathActive in
            // UpdateMode.
            _contentRequiredAssetsCommand.AppendCommand(new CheckLottoPathCommand());
        }

        /// <summary>
        /// Keeps the visible layout in sync whenever lotto path availability changes, including
        /// after the countdown in HandleOnUpdate runs out.
        /// </summary>
        private void HandleLottoPathOnAvailabilityChange(object sender, EventArgs e)
        {
            UpdateMode();
        }

        private void HandlePendingPromoKeysComplete(object sender, EventArgs e)
        {
            m_PromoTransactions = m_HandlePendingPromoKeysCommand.Transactions;
            m_PromoLaunchActivities = m_HandlePendingPromoKeysCommand.LaunchActivities;
        }

        private void HandleGetMainMenuImageCommandComplete(object sender, EventArgs e)
        {
            m_MainMenuImage = m_GetMainMenuImageCommand.Image;
        }

        /// <summary>
        /// Applies the same full-screen scale to the main visual groups and to every sparkle
        /// particle object, so they fit the device aspect ratio.
        /// </summary>
        private void SetupAspectRatio()
        {
            Vector3 fullScale = AspectRatioUtil.GetFullScale();
            m_Content.Visuals.localScale = fullScale;
            m_Content.ScratchCards.localScale = fullScale;
            m_Content.LottoBadgeContainer.localScale = fullScale;
            m_Content.CircleParticles.transform.localScale = fullScale;
            for (int i = 0; i < m_Content.SparkleParticles.Count; i ++)
            {
                m_Content.SparkleParticles[i].transform.localScale = fullScale;
            }
        }

        /// <summary>
        /// Each particle camera renders into its own render texture, which is shown through
        /// RawImages in the UI. BG and sparkle textures are screen-sized, while the cards texture
        /// uses a fixed square size.
        /// </summary>
        private void SetupParticles()
        {
            // BG Particles
            m_BGParticleRenderTexture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
            m_Content.BGParticleCamera.targetTexture = m_BGParticleRenderTexture;
            m_Content.BGParticlesRawImage.texture = m_BGParticleRenderTexture;
            // Camera.Render draws one frame right away, so the RawImage has content before the
            // camera's next regular render.
            m_Content.BGParticleCamera.Render();

            // Sparkle Particles
            m_SparkleParticleRenderTexture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
            m_Content.SparkleParticleCamera.targetTexture = m_SparkleParticleRenderTexture;
            m_Content.SparkleParticlesRawImage.texture = m_SparkleParticleRenderTexture;
            // The sparkle texture is shared by two RawImages, which are moved under front and
            // behind containers and centred there.
            m_Content.SparkleBehindParticlesRawImage.texture = m_SparkleParticleRenderTexture;
            m_Content.SparkleParticleCamera.Render();
            m_Content.SparkleParticlesRawImage.transform.SetParent(m_Content.SparklesContainer);
            m_Content.SparkleParticlesRawImage.transform.localPosition = Vector3.zero;
            m_Content.SparkleBehindParticlesRawImage.transform.SetParent(m_Content.SparklesContainerBehind);
            m_Content.SparkleBehindParticlesRawImage.transform.localPosition = Vector3.zero;
            

            // Cards Particles
            m_CardsParticleRenderTexture = new RenderTexture(817, 817, 24, RenderTextureFormat.ARGB32);
            m_Content.CardParticleCamera.targetTexture = m_CardsParticleRenderTexture;
            m_Content.CardsParticlesRawImage.texture = m_CardsParticleRenderTexture;
            m_Content.CardParticleCamera.Render();
            m_Content.CardsParticlesRawImage.rectTransform.localPosition = m_Content.ScratchCardsParticlePosition.localPosition;
            // Sizes the RawImage to the render texture's pixel dimensions, after it is placed at
            // the scratch-card particle anchor.
            m_Content.CardsParticlesRawImage.SetNativeSize();
        }

        private void InitializeTransitionManagers()
        {
            // Exactly one of the two managers is initialised as the active one, matching the
            // current availability.
            m_Content.LottoGameTransitionManager.Init(m_IsLottoCardAvailable);
            m_Content.BlastGameTransitionManager.Init(!m_IsLottoCardAvailable);
        }

        protected override void PlayIn()
        {
            // The loader shown during preload is hidden once the view starts to animate in.
            AppContent.Instance.GenericLoader.HideLoader(null, true);
            AppContent.Instance.ShowDisclaimerBarUGUI();

            if (!AppContent.Instance.AppData.Config.ScratchCardIsEnabled)
            {
                m_Content.ScratchCards.gameObject.SetActive(false);
            }

            // The config flag alone decides whether the scratch-card group is visible.
            m_Content.ScratchCards.gameObject.SetActive(AppContent.Instance.AppData.Config.ScratchCardIsEnabled);

            // The first view shown is the lotto view only when lotto cards are available.
            m_IsLottoGameView = m_IsLottoCardAvailable;
            if (m_IsLottoCardAvailable)
            {
                // PlayInComplete runs when the intro tween finishes, which opens swipes via
                // m_IsGameViewTransitionComplete.
                m_Content.LottoGameTransitionManager.StartIntro().OnComplete(PlayInComplete);
            }
            else
            {
                m_Content.BlastGameTransitionManager.StartIntro().OnComplete(PlayInComplete);
            }
        }

        protected override void PlayInComplete()
        {
            // Set before the base call so swipes are allowed as soon as the base completion runs.
            m_IsGameViewTransitionComplete = true;
            base.PlayInComplete();
        }

        protected override void InitAfterPlayInComplete()
        {
            AppContent.Instance.TrackingManager.TrackEvent("MainMenu_Open", null, TrackingConstants.SDK_LOTTO_AF_SET);
            
            // The commands run in the order they are appended: daily rewards, then three
            // connection checks, then each promo transaction, then at most one launch activity.
            m_StartUpChecks = new SequentialCommand();
            m_StartUpChecks.AppendCommand(new CheckDailyRewardsMainMenuCommand());
            m_StartUpChecks.AppendCommand(new CheckFacebookConnectionCommand());
            m_StartUpChecks.AppendCommand(new CheckDRAVAVANConnectionCommand());
            m_StartUpChecks.AppendCommand(new CheckUpsightCommand());

            // Each pending transaction gets one command, in list order; the list is then cleared
            // and dropped so it cannot be queued twice.
            if (m_PromoTransactions != null)
            {
                int transCount = m_PromoTransactions.Count;
                int i = 0;
                for (; i < transCount; ++i)
                {
                    m_StartUpChecks.AppendCommand(new HandlePromoTransactionCommand(m_PromoTransactions[i]));
                }
                m_PromoTransactions.Clear();
                m_PromoTransactions = null;
            }

            if (m_PromoLaunchActivities != null)
            {
                int activityCount = m_PromoLaunchActivities.Count;
                PromoLaunchActivityVO promoActivity;
                bool hasDeeplink = false;
                int i = 0;
                for (; i < activityCount; ++i)
                {
                    promoActivity = m_PromoLaunchActivities[i];
                    // Only the first activity of type deeplink, lottoCard or lottoPath is queued,
                    // and other types are ignored. For example [lottoPath, deeplink] queues only
                    // the lottoPath entry.
                    if (promoActivity.Type == "deeplink" && !hasDeeplink)
                    {
                        hasDeeplink = true;
                        m_StartUpChecks.AppendCommand(new HandleLaunchActivityCommand(promoActivity));
                    }
                    else if (promoActivity.Type == "lottoCard" || promoActivity.Type == "lottoPath")
                    {
                        if (!hasDeeplink)
                        {
                            hasDeeplink = true;
                            m_StartUpChecks.AppendCommand(new HandleLaunchActivityCommand(promoActivity));
                        }
                    }
                }
                m_PromoLaunchActivities.Clear();
                m_PromoLaunchActivities = null;
            }

            // The checks start at once unless the promo key command reported that the user needs
            // an upgrade. In that case they wait for the user's answer in the error dialog.
            if (!m_HandlePendingPromoKeysCommand.UserNeedsUpgrade)
            {
                HandleStartUp();
            }
            else
            {
                // Ask if user wants to "upgrade" his device credentials
                AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
                    .AddHeader(AppContent.Instance.LocaleManager.GetCopy("CP_USER_NEEDS_UPGRADE_HEADER"))
                    .AddMessage(AppContent.Instance.LocaleManager.GetCopy("CP_USER_NEEDS_UPGRADE_BODY"))
                    .AddButton(AppContent.Instance.LocaleManager.GetCopy("CP_USER_NEEDS_UPGRADE_BTN_YES"), PromptUserForUpgrade)
                    .AddButton(AppContent.Instance.LocaleManager.GetCopy("CP_USER_NEEDS_UPGRADE_BTN_NO"), UserDeclinedUpgrade), null);
            }
        }

        /// <summary>
        /// Subscribes to the static login events before starting the flow. Both handlers remove
        /// both subscriptions, so only the first outcome is handled.
        /// </summary>
        private void PromptUserForUpgrade()
        {
            LottoBlastUserLoginUtil.OnLoginFlowMainViewRefresh += OnLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure += OnLoginFlowFailure;
            LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN((uint)ELottoBlastUserLoginStepOption.SHOW_MAIN);
        }

        /// <summary>
        /// On success, promos are marked for retry and the app restarts, so the queued startup
        /// checks are never executed by this instance.
        /// </summary>
        private void OnLoginFlowSuccess(object sender, EventArgs e)
        {
            LottoBlastUserLoginUtil.OnLoginFlowMainViewRefresh -= OnLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= OnLoginFlowFailure;
            PromoUtil.MarkPromoForRetry();
            
            //re-load main file for ugui
            m_HandlePendingPromoKeysCommand = null;
            AppContent.Instance.HandleRestart();
        }

        /// <summary>
        /// A failed login is handled the same way as the user saying no.
        /// </summary>
        private void OnLoginFlowFailure(object sender, EventArgs e)
        {
            LottoBlastUserLoginUtil.OnLoginFlowMainViewRefresh -= OnLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= OnLoginFlowFailure;
            UserDeclinedUpgrade();
        }

        /// <summary>
        /// Clears promos that errored, then continues with the normal startup checks.
        /// </summary>
        private void UserDeclinedUpgrade()
        {
            PromoUtil.ClearErrorPromos();
            HandleStartUp();
        }

        private void HandleStartUp()
        {
            // The promo key command is no longer needed once the startup checks are about to run.
            m_HandlePendingPromoKeysCommand = null;
            Debug.Log("Execute Start Up Checks");
            // Subscribed before Execute so a chain that completes at once still reaches
            // HandleStartUpChecksComplete.
            m_StartUpChecks.OnComplete += HandleStartUpChecksComplete;
            m_StartUpChecks.Execute();
        }

        private void UpdateWelcomeText()
        {
            Dictionary<string, string> vars = new Dictionary<string, string>();
            // The name variable is empty unless the pending user data has a real full name, so the
            // greeting then has no name.
            vars.Add("cv_name", AppContent.Instance.PendingLocalLoadUserData.HasActualFullName() ? AppContent.Instance.PendingLocalLoadUserData.FirstName : string.Empty);
            // Cards-mode or blast-mode welcome copy is picked by whether the lotto path is active.
            if (AppContent.Instance.LottoPathManager.IsPathActive)
            {
                m_Content.WelcomeLbl.text = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_WELCOME_CARDS_MODE"), vars);
            }
            else
            {
                m_Content.WelcomeLbl.text = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_MAIN_MENU_WELCOME_BLAST_MODE"), vars);
            }
        }

        private void UpdateMode()
        {
            // The lotto layouts are shown when the path is active, and the blast layouts when it
            // is not.
            m_IsLottoCardAvailable = AppContent.Instance.LottoPathManager.IsPathActive;
            m_Content.LottoBadgeContainer.gameObject.SetActive(m_IsLottoCardAvailable);
            m_Content.LottoGame.gameObject.SetActive(m_IsLottoCardAvailable);
            m_Content.LottoGameBack.gameObject.SetActive(m_IsLottoCardAvailable);
            m_Content.BlastGame.gameObject.SetActive(!m_IsLottoCardAvailable);
            m_Content.BlastGameBack.gameObject.SetActive(!m_IsLottoCardAvailable);

            // LottoGameSetActive inverts its argument, so LottoGameBtn ends up active exactly when
            // lotto cards are available.
            LottoGameSetActive(!m_IsLottoCardAvailable);

            if (!m_IsLottoCardAvailable)
            {
                // Removing before adding keeps a single subscription no matter how many times
                // UpdateMode runs.
                m_UpdateHandle.OnUpdate -= HandleOnUpdate;
                m_UpdateHandle.OnUpdate += HandleOnUpdate;
            }
            else
            {
                m_UpdateHandle.OnUpdate -= HandleOnUpdate;
            }
        }

        /// <summary>
        /// Sets LottoGameBtn to the opposite of the value passed in.
        /// </summary>
        private void LottoGameSetActive(bool active)
        {
            m_Content.LottoGameBtn.gameObject.SetActive(!active);
        }

        private void HandleStartUpChecksComplete(object sender, EventArgs e)
        {
            // The chain is disposed and dropped once it finishes; nothing reuses it.
            m_StartUpChecks.Dispose();
            m_StartUpChecks = null;

            AppContent.Instance.IsAppStartUpComplete = true;
            AppContent.Instance.QueueAdNetworkHeartbeat(1);
            
            Debug.Log("Start Up Checks Complete");

            // Buttons and swipe only respond from here on, after every startup check and promo
            // command has completed.
            AddListeners();
        }

        private void HandleOnUpdate(object sender, EventArgs e)
        {
            if (!m_IsLottoCardAvailable)
            {
                // Counts down until new lotto cards can be played.
                float time = AppContent.Instance.LottoPathManager.SecondsUntilCanPlay;
                if (time <= 0)
                {
                    // Unsubscribes first so the path check is requested only once. If the path
                    // becomes active, the availability event calls UpdateMode, which leaves this
                    // handler off.
                    m_UpdateHandle.OnUpdate -= HandleOnUpdate;
                    AppContent.Instance.LottoPathManager.CheckLottoPath();
                }
                else
                {
                    TimeSpan t = TimeSpan.FromSeconds(time);
                    // Shows hours, minutes and seconds, e.g. 3725 seconds gives "01:02:05".
                    // TimeSpan.Hours excludes whole days.
                    m_Content.NewCardsTimerLbl.text = "New Cards In:\n<color=#f1cb45>" + string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds) + "</color>";
                }
            }
        }

        #region Bonus Scratch Card
        /// <summary>
        /// Checks every frame whether the scratch-card reset time has passed since the last play.
        /// It stops once the cards are enabled.
        /// </summary>
        private void HandleBonusScratchCardUpdate(object sender, EventArgs e)
        {
            //just in case AppContent.Instance.UserData is not yet loaded
            if (IsDisposed || AppContent.Instance.UserData == null)
            {
                return;
            }

            if (!m_IsScratchCardsEnabled)
            {
                DateTime currentDateTimeLocal = DateTime.Now;
                TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(currentDateTimeLocal);
                // Subtracting the local UTC offset turns local time into UTC before comparing it
                // with the stored LastPlayedScratchCardsAt ticks.
                currentDateTimeLocal = currentDateTimeLocal.Subtract(offset);
                TimeSpan differenceInTimeFromTicketCheckout = currentDateTimeLocal.Subtract(new DateTime(AppContent.Instance.UserData.LastPlayedScratchCardsAt));
                // ScratchCardResetTime is compared in seconds. For example, with a reset time of
                // 3600 and 1000 seconds elapsed, the cards stay locked.
                if (differenceInTimeFromTicketCheckout.TotalSeconds >= AppContent.Instance.AppData.Config.ScratchCardResetTime)
                {
                    // If the cards were never shown, the first eligible frame plays the full
                    // intro. If a locked frame has already run, the fan is only re-enabled.
                    if (!m_HasShownScratchCards)
                    {
                        m_IsScratchCardsEnabled = true;
                        m_HasShownScratchCards = true;
                        m_Content.ScratchCardTransitionManager.Init();
                        m_Content.ScratchCardTransitionManager.StartIntro();
                    }
                    else
                    {
                        m_IsScratchCardsEnabled = true;
                        m_Content.ScratchCardTransitionManager.EnabledFan();
                    }
                }
                else
                {
                    if (!m_HasShownScratchCards)
                    {
                        // Recording a locked frame means a later unlock uses EnabledFan instead of
                        // the intro.
                        m_HasShownScratchCards = true;
                    }
                    m_IsScratchCardsEnabled = false;
                    m_Content.ScratchCardTransitionManager.SetActive(false);
                }

                if (!m_IsScratchCardsEnabled)
                {
                    // Remaining time is the reset time minus elapsed seconds, e.g. 3600 - 1000 =
                    // 2600 seconds, shown as "00:43:20".
                    TimeSpan t = TimeSpan.FromSeconds(AppContent.Instance.AppData.Config.ScratchCardResetTime - (float)differenceInTimeFromTicketCheckout.TotalSeconds);
                    m_Content.CardsTimerLbl.text = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
                }
            }
        }
        #endregion


        private void HandleWheel()
        {
            Debug.Log("WHEEL CLICK");
            var initData = new Game.PrizeWheel.ViewPrizeWheelInitData()
            {
                LottoPathData = new LottoPathElementDataVO() {AssetBundlePrefix = "April16U5"}
            };
            AppContent.Instance.ContentManager.Show<Game.PrizeWheel.ViewPrizeWheelController>(new Game.PrizeWheel.ViewPrizeWheelController(initData), false);
        }

        /// <summary>
        /// Called after the lotto outro tween finishes, and opens the lotto path view.
        /// </summary>
        private void HandleCards()
        {
            Debug.Log("LOTTO CARDS CLICK");
            AppContent.Instance.LottoPathManager.ShowLottoPath(0, 0);
        }

        /// <summary>
        /// Does nothing unless lotto cards are available. Otherwise both layouts are enabled so the
        /// outgoing view can swipe out before the incoming one swipes in.
        /// </summary>
        private void SwitchGameModes()
        {
            if (m_IsLottoCardAvailable)
            {
                EnableAllLayouts();
                //Switch Modes
                if (m_IsLottoGameView)
                {
                    // Switching to blast fades the particles and blast background in and the lotto
                    // background out, over 1.5 seconds.
                    TransitionBackgrounds(1f, 1f, 0f, 1.5f);
                    m_Content.LottoGameTransitionManager.SwipeOut().OnComplete(() =>
                    {
                        m_Content.BlastGameTransitionManager.SwipeIn().OnComplete(HandleGameViewTransitionOnComplete);
                    });
                }
                else //Lotto Mode
                {
                    // Switching to lotto fades the particles and blast background out and the
                    // lotto background in.
                    TransitionBackgrounds(0f, 0f, 1f, 1.5f);
                    m_Content.BlastGameTransitionManager.SwipeOut().OnComplete(() =>
                    {
                        m_Content.LottoGameTransitionManager.SwipeIn().OnComplete(HandleGameViewTransitionOnComplete);
                    });
                }
            }
        }

        private void EnableAllLayouts()
        {
            m_Content.LottoBadgeContainer.gameObject.SetActive(true);
            m_Content.LottoGame.gameObject.SetActive(true);
            m_Content.LottoGameBack.gameObject.SetActive(true);
            m_Content.BlastGame.gameObject.SetActive(true);
            m_Content.BlastGameBack.gameObject.SetActive(true);
        }

        /// <summary>
        /// DOKill(false) stops running fades without completing them, so the new fades start from
        /// the current alpha values.
        /// </summary>
        private void TransitionBackgrounds(float particleAlpha, float blastAlpha, float lottoAlpha, float duration)
        {
            m_Content.BGParticlesRawImage.DOKill(false);
            m_Content.BlastGameBackground.DOKill(false);
            m_Content.LottoGameBackground.DOKill(false);

            m_Content.BGParticlesRawImage.DOFade(particleAlpha, duration).SetEase(Ease.Linear);
            m_Content.BlastGameBackground.DOFade(blastAlpha, duration).SetEase(Ease.Linear);
            m_Content.LottoGameBackground.DOFade(lottoAlpha, duration).SetEase(Ease.Linear);
        }

        /// <summary>
        /// Runs once the incoming view has swiped in. It flips the current view, hides the other
        /// layout and allows the next swipe.
        /// </summary>
        private void HandleGameViewTransitionOnComplete()
        {
            m_IsGameViewTransitionComplete = true;
            m_IsLottoGameView = !m_IsLottoGameView;
            m_Content.LottoBadgeContainer.gameObject.SetActive(m_IsLottoGameView);
            m_Content.LottoGame.gameObject.SetActive(m_IsLottoGameView);
            m_Content.LottoGameBack.gameObject.SetActive(m_IsLottoGameView);
            m_Content.BlastGame.gameObject.SetActive(!m_IsLottoGameView);
            m_Content.BlastGameBack.gameObject.SetActive(!m_IsLottoGameView);
        }

        private void HandleLottoPlayBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            // Listeners are removed first, so further taps cannot start another action while the
            // outro plays.
            RemoveListeners();
            AppContent.Instance.TrackingManager.TrackEvent("MainMenu_Play", null, TrackingConstants.SDK_LOTTO_SET);
            if (m_IsLottoCardAvailable)
            {
                AppContent.Instance.TrackingManager.TrackEvent("MainMenu_LottoPath", null, TrackingConstants.SDK_LOTTO_SET);
                m_Content.LottoGameTransitionManager.StartOutro().OnComplete(HandleCards);
            }
        }

        private void HandleBlastPlayBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            RemoveListeners();
            AppContent.Instance.TrackingManager.TrackEvent("MainMenu_Play", null, TrackingConstants.SDK_LOTTO_SET);
            // The blast game starts by switching modes only after the blast outro finishes.
            m_Content.BlastGameTransitionManager.StartOutro().OnComplete(() => 
            {
                AppContent.Instance.SwitchToTK2DMode(null);
            });
        }

        private void HandleBlastGameBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            SwitchGameModes();
        }

        /// <summary>
        /// Switching is allowed only when lotto cards are available; SwitchGameModes checks the
        /// same condition again.
        /// </summary>
        private void HandleLottoGameBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            if (m_IsLottoCardAvailable)
            {
                SwitchGameModes();
            }
        }

        private void HandleScratchCardsBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            Debug.Log("SCRATCH CARDS CLICKED!");
            // Taps are ignored until the countdown in HandleBonusScratchCardUpdate enables the
            // cards.
            if (m_IsScratchCardsEnabled)
            {
                AppContent.Instance.LottoPathManager.ShowBonusScratchCard();
            }
        }

        /// <summary>
        /// The pointer-down listener is removed and up/drag listeners are added, so only one press
        /// is tracked at a time.
        /// </summary>
        private void HandleSwipeAreaOnPointerDown(object sender, UGUIInteractionEventArgs e)
        {
            m_Content.SwipeArea.OnDown -= HandleSwipeAreaOnPointerDown;
            m_CanSwipe = true;
            m_StartDragPosition = Input.mousePosition;
            m_Content.SwipeArea.OnUp += HandleSwipeAreaOnPointerUp;
            m_Content.SwipeArea.OnDragging += HandleSwipeAreaOnDragging;
        }

        private void HandleSwipeAreaOnPointerUp(object sender, UGUIInteractionEventArgs e)
        {
            // Removes the drag tracking and restores the pointer-down listener for the next press.
            m_Content.SwipeArea.OnUp -= HandleSwipeAreaOnPointerUp;
            m_Content.SwipeArea.OnDragging -= HandleSwipeAreaOnDragging;

            m_CanSwipe = true;
            m_Content.SwipeArea.OnDown += HandleSwipeAreaOnPointerDown;
        }

        private void HandleSwipeAreaOnDragging(object sender, UGUIInteractionEventArgs e)
        {
            if (m_CanSwipe && m_IsGameViewTransitionComplete)
            {
                // A drag past the threshold switches the view. For example, with a threshold of 20
                // and a start x of 100, x > 120 moves to lotto and x < 80 moves to blast.
                if (Input.mousePosition.x > m_StartDragPosition.x + m_DistanceFromPointer)
                {
                    if (!m_IsLottoGameView)
                    {
                        // Both flags are cleared so the rest of this drag cannot start a second
                        // switch while the transition runs.
                        m_CanSwipe = false;
                        m_IsGameViewTransitionComplete = false;
                        HandleLottoGameBtnOnClick(sender, e);
                    }
                }
                else if (Input.mousePosition.x < m_StartDragPosition.x - m_DistanceFromPointer)
                {
                    if (m_IsLottoGameView)
                    {
                        m_CanSwipe = false;
                        m_IsGameViewTransitionComplete = false;
                        HandleBlastGameBtnOnClick(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Called only after the startup checks complete. RemoveListeners undoes every subscription
        /// made here.
        /// </summary>
        private void AddListeners()
        {
            m_Content.BlastGameBtn.OnClick += HandleBlastGameBtnOnClick;
            m_Content.BlastPlayBtn.OnClick += HandleBlastPlayBtnOnClick;
            m_Content.LottoGameBtn.OnClick += HandleLottoGameBtnOnClick;
            m_Content.LottoPlayBtn.OnClick += HandleLottoPlayBtnOnClick;
            m_Content.ScratchCardsBtn.OnClick += HandleScratchCardsBtnOnClick;
            m_Content.SwipeArea.OnDown += HandleSwipeAreaOnPointerDown;
        }

        /// <summary>
        /// Removing a handler that is not subscribed does nothing for C# events, so this is
        /// harmless before AddListeners has run.
        /// </summary>
        private void RemoveListeners()
        {
            m_Content.BlastGameBtn.OnClick -= HandleBlastGameBtnOnClick;
            m_Content.BlastPlayBtn.OnClick -= HandleBlastPlayBtnOnClick;
            m_Content.LottoGameBtn.OnClick -= HandleLottoGameBtnOnClick;
            m_Content.LottoPlayBtn.OnClick -= HandleLottoPlayBtnOnClick;
            m_Content.ScratchCardsBtn.OnClick -= HandleScratchCardsBtnOnClick;
            m_Content.SwipeArea.OnDown -= HandleSwipeAreaOnPointerDown;
        }

        protected override void PlayOut()
        {
            // Hides the disclaimer bar that PlayIn showed.
            AppContent.Instance.HideDisclaimerBarUGUI();
            base.PlayOut();
        }

        protected override void DisposeSelf()
        {
            AppContent.Instance.UserData.Bindings.OnPropertyChanged -= HandleUserDataBindingsChanged;
            AppContent.Instance.OnUserChanged -= HandleUserChanged;

            // The login handlers are static-event subscriptions, so they must be removed here in
            // case the login flow never finished.
            LottoBlastUserLoginUtil.OnLoginFlowMainViewRefresh -= OnLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= OnLoginFlowFailure;

            if (m_UpdateHandle != null)
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            AppContent.Instance.LottoPathManager.OnAvailabilityChange -= HandleLottoPathOnAvailabilityChange;

            RemoveListeners();

            // Tweens are killed before disposal so no callback runs on destroyed content.
            m_Content.BGParticlesRawImage.DOKill(false);
            m_Content.BlastGameBackground.DOKill(false);
            m_Content.LottoGameBackground.DOKill(false);
            m_Content.BlastGameTransitionManager.KillAll();
            m_Content.LottoGameTransitionManager.KillAll();
            m_Content.ScratchCardTransitionManager.KillAll();

            // Cameras stop targeting the textures before the textures are released.
            m_Content.BGParticleCamera.targetTexture = null;
            m_Content.SparkleParticleCamera.targetTexture = null;
            m_Content.CardParticleCamera.targetTexture = null;
            ReleaseRenderTexture(m_BGParticleRenderTexture);
            ReleaseRenderTexture(m_SparkleParticleRenderTexture);
            ReleaseRenderTexture(m_CardsParticleRenderTexture);
            m_BGParticleRenderTexture = null;
            m_SparkleParticleRenderTexture = null;
            m_CardsParticleRenderTexture = null;

            // Call Super
            base.DisposeSelf();
        }

        /// <summary>
        /// Release frees the texture's GPU memory, and Destroy removes the object itself. Null
        /// textures are skipped.
        /// </summary>
        private void ReleaseRenderTexture(RenderTexture _texture)
        {
            if (_texture != null)
            {
                _texture.Release();
                UnityEngine.Object.Destroy(_texture);
            }
        }
    }
}
