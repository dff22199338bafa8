using System;
using System.Collections.Generic;
using System.IO;
using Altetia.AssetManagement;
using Altetia.Audio;
using Altetia.Caching;
using Altetia.Content;
using Altetia.Core;
using Altetia.DelayedExecution;
using Altetia.Locale;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Common.AdNetworks;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Common.SDK;
using DRAVAVAN.Common.Tracking;
using DRAVAVAN.Common.TRUSTe;
using DRAVAVAN.Lotto.AppMenu;
using DRAVAVAN.Lotto.Audio;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Manager;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.SDK;
using DRAVAVAN.Lotto.UI;
using UnityEngine;

namespace DRAVAVAN.Lotto
{
	/// <summary>
	/// The app's root: holds the managers, the server and user data, the cameras and the shared
	/// screens (loader, blocker, host, HUD, disclaimer bars, app menu, errors), and shows them.
	/// </summary>
	public class AppContent : KApplication
	{
		private const string USER_DATA_FILE = "/UserData.dat";
		private const string ENVIRONMENT_FILE = "/Environment.dat";
		private const string PARTIAL_WIN_FILE = "/PartialWins.dat";
		private const string WINNERS_DATA_FILE = "/WinnersData.dat";
		private const string APPS_FLYER_FILE = "/AppsFlyerData.dat";

		/// <summary>
		/// Seconds an ad network is given to report a watched ad to the server before the
		/// heartbeat asks for the credited chips.
		/// </summary>
		private const float AD_NETWORK_HEARTBEAT_DELAY = 5f;

		private static AppContent sz_Instance;

		/// <summary>
		/// The content groups every screen names (UIConstants), by ID, with their depth.
		/// </summary>
		private static readonly Dictionary<string, float> UGUI_GROUPS = new Dictionary<string, float>
		{
			{ UIConstants.LAYER_UGUI_VIEW, UIConstants.DEPTH_UGUI_VIEW },
			{ UIConstants.LAYER_UGUI_MODAL, UIConstants.DEPTH_UGUI_MODAL },
			{ UIConstants.LAYER_UGUI_HUD, UIConstants.DEPTH_UGUI_HUD },
			{ UIConstants.LAYER_UGUI_DISCLAIMER, UIConstants.DEPTH_UGUI_DISCLAIMER },
			{ UIConstants.LAYER_UGUI_PROMPT, UIConstants.DEPTH_UGUI_PROMPT },
			{ UIConstants.LAYER_UGUI_UPPER_PROMPT, UIConstants.DEPTH_UGUI_UPPER_PROMPT },
			{ UIConstants.LAYER_UGUI_USER_LOGIN, UIConstants.DEPTH_UGUI_USER_LOGIN },
			{ UIConstants.LAYER_UGUI_USER_UPPER_LOGIN, UIConstants.DEPTH_UGUI_USER_UPPER_LOGIN },
			{ UIConstants.LAYER_UGUI_APP_MENU, UIConstants.DEPTH_UGUI_APP_MENU },
			{ UIConstants.LAYER_UGUI_ERROR, UIConstants.DEPTH_UGUI_ERROR },
			{ UIConstants.LAYER_UGUI_NO_CONNECTION_ERROR, UIConstants.DEPTH_UGUI_NO_CONNECTION_ERROR },
			{ UIConstants.LAYER_UGUI_FATAL_ERROR, UIConstants.DEPTH_UGUI_FATAL_ERROR },
			{ UIConstants.LAYER_UGUI_ANDROID_QUIT_ERROR, UIConstants.DEPTH_UGUI_ANDROID_QUIT_ERROR },
			{ UIConstants.LAYER_UGUI_LOADER, UIConstants.DEPTH_UGUI_LOADER },
			{ UIConstants.LAYER_UGUI_LEANPLUM_DIALOG, UIConstants.DEPTH_UGUI_LEANPLUM_DIALOG }
		};

		private static readonly Dictionary<string, float> TK2D_GROUPS = new Dictionary<string, float>
		{
			{ UIConstants.LAYER_TK2D_VIEW, UIConstants.DEPTH_TK2D_VIEW },
			{ UIConstants.LAYER_TK2D_PRIZEWHEEL, UIConstants.DEPTH_TK2D_PRIZEWHEEL },
			{ UIConstants.LAYER_TK2D_MODAL, UIConstants.DEPTH_TK2D_MODAL },
			{ UIConstants.LAYER_TK2D_HUD, UIConstants.DEPTH_TK2D_HUD },
			{ UIConstants.LAYER_TK2D_DISCLAIMER, UIConstants.DEPTH_TK2D_DISCLAIMER },
			{ UIConstants.LAYER_TK2D_MINIGAME, UIConstants.DEPTH_TK2D_MINIGAME },
			{ UIConstants.LAYER_TK2D_SCRATCHCARD, UIConstants.DEPTH_TK2D_SCRATCHCARD },
			{ UIConstants.LAYER_TK2D_UPPER_MODAL, UIConstants.DEPTH_TK2D_UPPER_MODAL },
			{ UIConstants.LAYER_TK2D_PROMPT, UIConstants.DEPTH_TK2D_PROMPT },
			{ UIConstants.LAYER_TK2D_SPECIAL_PROMPT, UIConstants.DEPTH_TK2D_SPECIAL_PROMPT },
			{ UIConstants.LAYER_TK2D_UPPER_PROMPT, UIConstants.DEPTH_TK2D_UPPER_PROMPT },
			{ UIConstants.LAYER_TK2D_TUTORIAL, UIConstants.DEPTH_TK2D_TUTORIAL },
			{ UIConstants.LAYER_TK2D_UPPER_TUTORIAL, UIConstants.DEPTH_TK2D_UPPER_TUTORIAL },
			{ UIConstants.LAYER_TK2D_CHEAT_HUD, UIConstants.DEPTH_TK2D_CHEAT_HUD },
			{ UIConstants.LAYER_TK2D_CHEAT_MODAL, UIConstants.DEPTH_TK2D_CHEAT_MODAL },
			{ UIConstants.LAYER_TK2D_BLOCKER, UIConstants.DEPTH_TK2D_BLOCKER },
			{ UIConstants.LAYER_TK2D_ERROR, UIConstants.DEPTH_TK2D_ERROR },
			{ UIConstants.LAYER_TK2D_ANDROID_QUIT, UIConstants.DEPTH_TK2D_ANDROID_QUIT },
			{ UIConstants.LAYER_TK2D_HOST, UIConstants.DEPTH_TK2D_HOST },
			{ UIConstants.LAYER_TK2D_LOADER, UIConstants.DEPTH_TK2D_LOADER }
		};

		#region Scene references
		[SerializeField]
		public tk2dCamera Camera2DTK2D;

		[SerializeField]
		public Camera Camera2DUGUI;

		/// <summary>
		/// The server base URL the build starts with; the saved environment may override it.
		/// </summary>
		[SerializeField]
		public string Environment;

		[SerializeField]
		public string BuildNumber;
		#endregion

		#region Events
		/// <summary>
		/// Raised when UserData is replaced by another user object.
		/// </summary>
		public event EventHandler OnUserChanged;
		#endregion

		private UserDataVO m_UserData;
		private LocalUserVO m_PendingLocalLoadUserData;
		private ViewAppMenuController m_AppMenuController;
		private UniWebViewManager m_WebViewManager;
		private LoadLocalEnvironmentCommand m_LoadEnvironmentCommand;
		private UpdateHandle m_UpdateHandle;
		private uint m_HeartbeatCallID;
		private bool m_IsShowingFatalError;
		private bool m_IsImageCacheReady;

		/// <summary>
		/// The one AppContent of the scene.
		/// </summary>
		public static AppContent Instance
		{
			get
			{
				if (sz_Instance == null)
				{
					sz_Instance = FindObjectOfType<AppContent>();
				}
				return sz_Instance;
			}
		}

		#region Managers
		public ContentManager ContentManager { get; set; }
		public AudioManager AudioManager { get; set; }
		public MusicPlayer MusicPlayer { get; set; }
		public LocaleManager LocaleManager { get; set; }
		public TrackingManager TrackingManager { get; set; }
		public TutorialManager TutorialManager { get; set; }
		public PlacementManager PlacementManager { get; set; }
		public AdNetworkManager AdNetworkManager { get; set; }
		public LeanplumManager LeanplumManager { get; set; }
		public LottoPathManager LottoPathManager { get; set; }
		public AppsFlyerManager AppsFlyerManager { get; set; }
		public PushNotificationManager PushNotificationManager { get; set; }
		public GoogleAnalyticsSDKManager GoogleAnalyticsManager { get; set; }
		public GrowMobileSDKManager GrowMobileManager { get; set; }
		public GoogleConversionTrackingManager GoogleConversionTrackingManager { get; set; }
		public TRUSTeSDK TRUSTeSDK { get; set; }
		#endregion

		#region Data
		public AppDataVO AppData { get; set; }

		/// <summary>
		/// The signed-in user as the server knows it; the first one sets up the ad networks the app
		/// created.
		/// </summary>
		public UserDataVO UserData
		{
			get { return m_UserData; }
			set
			{
				if (value == m_UserData)
				{
					return;
				}
				bool isFirstUser = m_UserData == null;
				m_UserData = value;
				if (isFirstUser && value != null && AdNetworkManager != null)
				{
					new InitAdNetworksCommand().Execute();
				}
				OnUserChanged.Dispatch(this);
			}
		}

		/// <summary>
		/// The user saved on the device, which the login flows sign in with. Its music and sound
		/// settings are applied to the audio as it comes in.
		/// </summary>
		public LocalUserVO PendingLocalLoadUserData
		{
			get { return m_PendingLocalLoadUserData; }
			set
			{
				m_PendingLocalLoadUserData = value;
				ApplyAudioSettings();
			}
		}

		public DailyRewardBonusVO DailyRewardMainMenu { get; set; }
		public DailyRewardBonusVO DailyRewardBlastMode { get; set; }
		public StoredAppsFlyerConversionDataVO StoredAppsFlyerConversionData { get; set; }
		public PartialWinStorageVO LastPartialWinStorage { get; set; }

		/// <summary>
		/// The load balancer cookie the server set, sent back with each request.
		/// </summary>
		public string SetCookieResponseHeader { get; set; }

		/// <summary>
		/// App and device details, hex encoded, for the web pages.
		/// </summary>
		public string AppStatsHex { get; set; }

		public RulesAndFactsLocationEnum RulesAndFactsLocation { get; set; }
		public float LastOutOfChipsTime { get; set; }
		public Texture2D IWECashImage { get; set; }
		public Texture2D NonWinningCashImage { get; set; }
		#endregion

		#region State
		public bool IsFirstLaunch { get; set; }
		public bool IsAppStartUpComplete { get; set; }
		public bool IsTutorialPresent { get; set; }
		public bool IsLoggingIn { get; set; }

		/// <summary>
		/// Set while the player is outside the game's screens, in a web view or an ad.
		/// </summary>
		public bool IsOutOfExperience { get; set; }

		public bool ShouldOnlyShowVideoIncentiveCell { get; set; }

		/// <summary>
		/// Set when a launch payload names a DRAVAVAN account, which then signs in instead of
		/// Facebook.
		/// </summary>
		public bool ShouldBypassFacebook { get; set; }

		/// <summary>
		/// Cheats the game service sends with the next play.
		/// </summary>
		public bool CHEAT_TRIGGER_FIVE_MATCH { get; set; }
		public bool CHEAT_TRIGGER_BLAST_MODE { get; set; }
		public bool CHEAT_TRIGGER_TREASURE_MATCH { get; set; }
		public int CHEAT_BLAST_MODE_AMOUNT { get; set; }
		#endregion

		#region Shared screens
		public GenericLoaderController GenericLoader { get; set; }
		public GenericBlockerController GenericBlocker { get; set; }
		public ProgressBarHUDController ProgressBarHUDController { get; set; }
		public HostControllerElement HostController { get; set; }
		public DisclaimerControllerElement DisclaimerController { get; set; }

		/// <summary>
		/// World positions of the HUD's chip and token icons, where won chips and tokens fly to.
		/// </summary>
		public Vector3 HUDChipIconWorldPosition { get; set; }
		public Vector3 HUDTokenIconWorldPosition { get; set; }
		public float HUDViewSpecificButtonZDepth { get; set; }

		/// <summary>
		/// The entries of the app menu, read when it is first shown.
		/// </summary>
		public List<AppMenuItemVO> AppMenuItems { get; set; }
		#endregion

		#region Start-up
		/// <summary>
		/// Runs once the persistent libraries are in memory, and again on a restart.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			sz_Instance = this;
			m_IsShowingFatalError = false;
			IsFirstLaunch = true;
			if (string.IsNullOrEmpty(BuildNumber))
			{
				BuildNumber = Application.version;
			}

			// The cache lives in the AssetManager, which a restart keeps.
			if (!m_IsImageCacheReady)
			{
				AssetManager.Instance.CacheManager.InitCacheGroup(CacheConstants.GROUP_UI_IMAGES, CachingConstants.MAX_BYTES_UNLIMITED, CachingConstants.NO_EXPIRY, false);
				m_IsImageCacheReady = true;
			}

			LocaleManager = new LocaleManager();
			CopyConstants.InitDefaultCopy();

			ContentManager = new ContentManager();
			foreach (KeyValuePair<string, float> group in UGUI_GROUPS)
			{
				CreateContentGroup(group.Key, group.Value, Camera2DUGUI.transform);
			}
			foreach (KeyValuePair<string, float> group in TK2D_GROUPS)
			{
				CreateContentGroup(group.Key, group.Value, Camera2DTK2D.transform);
			}
			InteractionManager.Instance.AddCamera(Camera2DTK2D.ScreenCamera, InteractionManager.CameraRayCastType.TYPE_3D, Camera2DTK2D.ScreenCamera.cullingMask);

			AudioManager = new AudioManager();
			ApplyAudioSettings();
			MusicPlayer = new MusicPlayer(AudioManager, AudioConstants.GROUP_MUSIC);
			TutorialManager = new TutorialManager();
			AdNetworkManager = new AdNetworkManager();
			AdNetworkManager.OnExitExperience += HandleAdNetworkExitExperience;
			AdNetworkManager.OnResumeExperience += HandleAdNetworkResumeExperience;
			LottoPathManager = new LottoPathManager();
			m_WebViewManager = new UniWebViewManager();
			m_WebViewManager.OnUniWebViewCancelled += HandleWebViewClosing;
			m_WebViewManager.OnUniWebViewFailed += HandleWebViewClosing;
			InternetConnectionManager.Instance.StartMonitoringConnection();

			AssetManager.Instance.OnLibraryError -= HandleLibraryError;
			AssetManager.Instance.OnLibraryError += HandleLibraryError;

			m_LoadEnvironmentCommand = new LoadLocalEnvironmentCommand();
			m_LoadEnvironmentCommand.OnComplete += HandleLoadLocalEnvironmentComplete;
			m_LoadEnvironmentCommand.Execute();
		}

		/// <summary>
		/// A group in front of _camera at _depth, on the camera's axis; a lower depth draws over a
		/// higher one (UIConstants).
		/// </summary>
		private void CreateContentGroup(string _id, float _depth, Transform _camera)
		{
			Vector3 position = new Vector3(_camera.position.x, _camera.position.y, _depth);
			ContentManager.CreateNewContentGroup(ContentGroupDataVO.Create(_id, ContentGroupModeEnum.SINGLE, null, position));
		}

		private void HandleLoadLocalEnvironmentComplete(object _sender, EventArgs _e)
		{
			m_LoadEnvironmentCommand = Release(m_LoadEnvironmentCommand);
			ContentManager.Show(new ViewPreloaderController());
		}

		/// <summary>
		/// A library that fails to download or load leaves the app without the screens it needs.
		/// </summary>
		private void HandleLibraryError(object _sender, LibraryHandleErrorEventArgs _e)
		{
			LibraryHandle handle = _e.LibraryHandle;
			ShowFatalError(GenericErrorDataVO.Create()
				.AddHeader(CopyConstants.CP_404_ERROR_HEADER, true)
				.AddMessage(CopyConstants.CP_404_ERROR_BODY, true),
				null, null, "LibraryError " + handle.ErrorCode + " " + handle.ErrorReason);
		}

		private void HandleAdNetworkExitExperience(object _sender, EventArgs _e)
		{
			IsOutOfExperience = true;
		}

		private void HandleAdNetworkResumeExperience(object _sender, EventArgs _e)
		{
			IsOutOfExperience = false;
		}

		/// <summary>
		/// Starts the app over on the next frame, as a scene reload would, so the screen or command
		/// asking for it finishes first: the screens, managers and server data go, then Init runs
		/// again. The user saved on the device and the environment stay.
		/// </summary>
		public void HandleRestart()
		{
			if (!IsInvoking("Restart"))
			{
				Invoke("Restart", 0f);
			}
		}

		private void Restart()
		{
			Debug.Log("[APP STARTUP] - Restart");
			ReleaseRuntime();
			Init();
		}

		private void ReleaseRuntime()
		{
			m_LoadEnvironmentCommand = Release(m_LoadEnvironmentCommand);
			InternetConnectionManager.Instance.StopMonitoringConnection();
			m_UpdateHandle = Release(m_UpdateHandle);
			m_HeartbeatCallID = 0;

			m_WebViewManager = Release(m_WebViewManager);
			m_AppMenuController = null;
			AppMenuItems = null;
			GenericLoader = null;
			GenericBlocker = null;
			ProgressBarHUDController = null;
			HostController = null;
			DisclaimerController = null;
			ContentManager = Release(ContentManager);
			InteractionManager.Instance.Dispose();

			MusicPlayer = Release(MusicPlayer);
			AudioManager = Release(AudioManager);
			TrackingManager = Release(TrackingManager);
			TutorialManager = Release(TutorialManager);
			PlacementManager = Release(PlacementManager);
			AdNetworkManager = Release(AdNetworkManager);
			LeanplumManager = Release(LeanplumManager);
			LottoPathManager = Release(LottoPathManager);
			AppsFlyerManager = Release(AppsFlyerManager);
			PushNotificationManager = Release(PushNotificationManager);
			GoogleAnalyticsManager = Release(GoogleAnalyticsManager);
			GrowMobileManager = Release(GrowMobileManager);
			GoogleConversionTrackingManager = Release(GoogleConversionTrackingManager);
			TRUSTeSDK = Release(TRUSTeSDK);
			LocaleManager = Release(LocaleManager);

			AppData = null;
			m_UserData = null;
			DailyRewardMainMenu = null;
			DailyRewardBlastMode = null;
			IsAppStartUpComplete = false;
			IsTutorialPresent = false;
			IsLoggingIn = false;
			IsOutOfExperience = false;
		}

		/// <summary>
		/// Disposes _item if it can be disposed; returns null for the field it came from.
		/// </summary>
		private static T Release<T>(T _item) where T : class
		{
			IDisposable disposable = _item as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			return null;
		}

		protected override void DisposeSelf()
		{
			CancelInvoke();
			ReleaseRuntime();
			OnUserChanged = null;
			if (sz_Instance == this)
			{
				sz_Instance = null;
			}
			base.DisposeSelf();
		}
		#endregion

		#region Local files
		public string GetLocalUserDataFilePath()
		{
			return Application.persistentDataPath + USER_DATA_FILE;
		}

		public string GetLocalEnvironmentFilePath()
		{
			return Application.persistentDataPath + ENVIRONMENT_FILE;
		}

		public string GetLocalPartialWinFilePath()
		{
			return Application.persistentDataPath + PARTIAL_WIN_FILE;
		}

		public string GetLocalWinnersDataFilePath()
		{
			return Application.persistentDataPath + WINNERS_DATA_FILE;
		}

		public string GetLocalAppsFlyerFilePath()
		{
			return Application.persistentDataPath + APPS_FLYER_FILE;
		}

		/// <summary>
		/// Forgets the user on the device: the saved user, partial wins, winners and attribution
		/// files are deleted and the pending user is blank. The environment override stays.
		/// </summary>
		public void WipeLocalData()
		{
			string[] paths = { GetLocalUserDataFilePath(), GetLocalPartialWinFilePath(), GetLocalWinnersDataFilePath(), GetLocalAppsFlyerFilePath() };
			foreach (string path in paths)
			{
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}

			PendingLocalLoadUserData = new LocalUserVO();
			LastPartialWinStorage = null;
			StoredAppsFlyerConversionData = null;
		}
		#endregion

		#region Errors
		/// <summary>
		/// Shows an error box in its group, "UGUI ERROR" unless _overrideGroup names another.
		/// </summary>
		public GenericErrorController ShowGenericError(GenericErrorDataVO _data, string _overrideGroup = null)
		{
			return ContentManager.Show(new GenericErrorController(_data, _overrideGroup));
		}

		/// <summary>
		/// Shows a won reward (chips, tokens or cash) in its group, "UGUI ERROR" unless
		/// _overrideGroup names another.
		/// </summary>
		public RewardErrorController ShowRewardError(RewardErrorDataVO _data, string _overrideGroup = null)
		{
			return ContentManager.Show(new RewardErrorController(_data, _overrideGroup));
		}

		/// <summary>
		/// Shows an error the app cannot go on from, with a restart button unless _canRestart is
		/// off and a close button when _canClose is on. It replaces any error showing; while it
		/// shows, or before there are screens, later fatal errors are only logged. The debug log,
		/// URL and reason go to the log and the tracking.
		/// </summary>
		public void ShowFatalError(GenericErrorDataVO _data, string _debugLog = null, string _url = null, string _reason = null, bool _canRestart = true, bool _canClose = false)
		{
			Debug.LogError("[FATAL ERROR] - " + _reason + " " + _url + "\n" + _debugLog);

			if (TrackingManager != null)
			{
				Dictionary<string, object> trackingParams = new Dictionary<string, object>();
				trackingParams.Add("Reason", _reason);
				trackingParams.Add("URL", _url);
				TrackingManager.TrackEvent("FatalError", trackingParams, TrackingConstants.SDK_LOTTO_SET);
			}

			if (m_IsShowingFatalError || ContentManager == null)
			{
				return;
			}
			m_IsShowingFatalError = true;

			if (_canRestart)
			{
				// The restart takes the error screen down with the rest.
				_data.AddButton("RESTART", HandleRestart, false, false);
			}
			if (_canClose)
			{
				_data.AddCloseButton(HandleFatalErrorClosed);
			}
			ContentManager.Show(new GenericErrorController(_data), true);
		}

		private void HandleFatalErrorClosed()
		{
			m_IsShowingFatalError = false;
		}
		#endregion

		#region App menu
		public void ShowAppMenu()
		{
			if (AppMenuItems == null)
			{
				AppMenuItems = CreateAppMenuItems();
			}
			if (m_AppMenuController == null || m_AppMenuController.IsDisposed)
			{
				ViewAppMenuInitData initData = new ViewAppMenuInitData();
				initData.Username = PendingLocalLoadUserData != null ? PendingLocalLoadUserData.FirstName : null;
				initData.MenuItems = AppMenuItems;
				m_AppMenuController = ContentManager.Show(new ViewAppMenuController(initData));
			}
			m_AppMenuController.Show();
		}

		public void HideAppMenu()
		{
			if (m_AppMenuController != null)
			{
				m_AppMenuController.Hide();
			}
		}

		public bool IsAppMenuShowing()
		{
			return m_AppMenuController != null && !m_AppMenuController.IsDisposed && m_AppMenuController.IsShowing;
		}

		/// <summary>
		/// The settings group: music and sound effects switches, on while not muted on the device.
		/// </summary>
		private List<AppMenuItemVO> CreateAppMenuItems()
		{
			LocalUserVO local = PendingLocalLoadUserData;
			AppMenuItemVO music = new AppMenuItemVO();
			music.Prefab = AssetConstants.APP_MENU_CELL_CHILD_TOGGLE_PREFAB;
			music.Label = "MUSIC";
			music.IsSelected = local == null || !local.IsMusicMuted;
			music.Callback = HandleMusicToggled;

			AppMenuItemVO sound = new AppMenuItemVO();
			sound.Prefab = AssetConstants.APP_MENU_CELL_CHILD_TOGGLE_PREFAB;
			sound.Label = "SOUND EFFECTS";
			sound.IsSelected = local == null || !local.IsSFXMuted;
			sound.ShowDivider = false;
			sound.Callback = HandleSoundToggled;

			AppMenuItemVO settings = new AppMenuItemVO();
			settings.Prefab = AssetConstants.APP_MENU_CELL_PARENT_PREFAB;
			settings.Label = "SETTINGS";
			settings.Children = new List<AppMenuItemVO> { music, sound };
			return new List<AppMenuItemVO> { settings };
		}

		private void HandleMusicToggled(AppMenuItemVO _item)
		{
			PendingLocalLoadUserData.IsMusicMuted = !_item.IsSelected;
			ApplyAudioSettings();
			new SaveLocalUserDataCommand().Execute();
		}

		private void HandleSoundToggled(AppMenuItemVO _item)
		{
			PendingLocalLoadUserData.IsSFXMuted = !_item.IsSelected;
			ApplyAudioSettings();
			new SaveLocalUserDataCommand().Execute();
		}

		private void ApplyAudioSettings()
		{
			if (AudioManager == null || m_PendingLocalLoadUserData == null)
			{
				return;
			}
			AudioManager.SetGroupMuted(AudioConstants.GROUP_MUSIC, m_PendingLocalLoadUserData.IsMusicMuted);
			AudioManager.SetGroupMuted(AudioConstants.GROUP_SFX, m_PendingLocalLoadUserData.IsSFXMuted);
		}
		#endregion

		#region Modes and disclaimers
		/// <summary>
		/// Leaves the UGUI screens for the blast mode: its HUD, host and main menu, which calls
		/// _onInitialized once it is ready.
		/// </summary>
		public void SwitchToTK2DMode(Action _onInitialized)
		{
			ContentManager.Clear("UGUI VIEW");
			ContentManager.Clear("UGUI HUD");
			HideDisclaimerBarUGUI();

			ContentManager.Show(new MainHUDController());
			ContentManager.Show(new HostHUDController());
			ContentManager.Show(new ViewBlastMainMenuController(_onInitialized));
		}

		/// <summary>
		/// Leaves the blast mode for the lotto HUD and main menu.
		/// </summary>
		public void SwitchToUGUIMode()
		{
			ContentManager.Clear("TK2D VIEW");
			ContentManager.Clear("TK2D HUD");
			ContentManager.Clear("TK2D HOST");
			HideDisclaimerBarTK2D();

			ContentManager.Show(new LottoHUDController());
			ContentManager.Show(new ViewMainMenuController());
		}

		public void ShowDisclaimerBarUGUI()
		{
			ContentManager.Show(new DisclaimerBarUGUIController());
		}

		public void HideDisclaimerBarUGUI()
		{
			ContentManager.Clear("UGUI DISCLAIMER");
		}

		public void ShowDisclaimerBarTK2D()
		{
			ContentManager.Show(new DisclaimerBarTK2DController());
		}

		public void HideDisclaimerBarTK2D()
		{
			ContentManager.Clear("TK2D DISCLAIMER");
		}
		#endregion

		#region Web view
		/// <summary>
		/// Opens _url in the in-app web view. The web view always has its own back control, so
		/// _showControls changes nothing.
		/// </summary>
		public void ShowPrime31Webview(string _url, bool _showControls = false)
		{
			m_WebViewManager.LaunchWebView(_url);
		}

		private void HandleWebViewClosing(object _sender, EventArgs _e)
		{
			m_WebViewManager.CloseWebView();
		}

		public void RecoverForgottenPassword()
		{
			ShowPrime31Webview(Environment + ServerConstants.URL_DRAVAVAN_SPECTRUM_FORGOT_PASSWORD, true);
		}
		#endregion

		#region Login payloads
		/// <summary>
		/// A payload that names a DRAVAVAN account (its GMT and e-mail) signs that account in, not
		/// Facebook.
		/// </summary>
		public void CheckIfShouldBypassFacebook(string _payload)
		{
			if (string.IsNullOrEmpty(_payload))
			{
				return;
			}
			string gmt;
			string email;
			PromoUtil.GetGMTandEmailFromPayload(_payload, out gmt, out email);
			if (!string.IsNullOrEmpty(gmt) && !string.IsNullOrEmpty(email))
			{
				ShouldBypassFacebook = true;
			}
		}

		/// <summary>
		/// A GMT and e-mail pair from _source (a push message, a link, attribution) becomes the
		/// user to sign in with, unless it is that user already. Each pair is used once.
		/// </summary>
		public void HandleGMTEmail(string _gmt, string _email, string _source)
		{
			if (string.IsNullOrEmpty(_gmt) || string.IsNullOrEmpty(_email))
			{
				return;
			}
			PromoUtil.MarkGMTandEmailAsHandled(_gmt, _email);

			if (PendingLocalLoadUserData != null && PendingLocalLoadUserData.UUID == _gmt)
			{
				return;
			}
			LocalUserVO user = new LocalUserVO();
			user.UUID = _gmt;
			user.EmailAddress = _email;
			user.Source = _source;
			PendingLocalLoadUserData = user;
		}

		/// <summary>
		/// Opens the full screen dialog a Leanplum message asks for.
		/// </summary>
		public void HandleLeanplumCustomMessageReceived(object _sender, LeanplumCustomMessageEventArgs _e)
		{
			if (_e.ContextName == FullscreenLPDialogController.LP_ACTION_NAME)
			{
				ContentManager.Show(new FullscreenLPDialogController());
			}
		}
		#endregion

		#region Ad networks
		/// <summary>
		/// Every ad network failed to show an ad.
		/// </summary>
		public void HandleAdNetworkGlobalFailure(object _sender, EventArgs _e)
		{
			ShowGenericError(GenericErrorDataVO.Create()
				.AddHeader("NO VIDEOS")
				.AddMessage("There are no videos available right now. Please try again later.")
				.AddButton("OK"));
		}

		/// <summary>
		/// A Fyber ad was watched; the server is asked for what it credited.
		/// </summary>
		public void HandleFyberCallbackPreOnSuccess(AdNetworkContextVO _context)
		{
			QueueAdNetworkHeartbeat();
		}

		/// <summary>
		/// A Tapjoy ad was watched; the server is asked for what it credited.
		/// </summary>
		public void HandleTapjoyCallbackPreOnSuccess(AdNetworkContextVO _context)
		{
			QueueAdNetworkHeartbeat();
		}

		/// <summary>
		/// Asks the server, after _delaySeconds, for the chips the ad networks credited, and adds
		/// them to the user. A newer call replaces a waiting one.
		/// </summary>
		public void QueueAdNetworkHeartbeat(float _delaySeconds = AD_NETWORK_HEARTBEAT_DELAY)
		{
			if (m_UpdateHandle == null)
			{
				m_UpdateHandle = UpdateHandle.Create("App Content");
			}
			if (m_HeartbeatCallID != 0)
			{
				m_UpdateHandle.CancelCall(m_HeartbeatCallID);
			}
			m_HeartbeatCallID = m_UpdateHandle.CallLaterSeconds(_delaySeconds, CallAdNetworkHeartbeat);
		}

		private void CallAdNetworkHeartbeat()
		{
			m_HeartbeatCallID = 0;
			if (UserData == null || PendingLocalLoadUserData == null)
			{
				return;
			}
			new AdNetworkHeartbeatService(UserData.UUID, PendingLocalLoadUserData.EmailAddress).Call(HandleAdNetworkHeartbeatSuccess);
		}

		private void HandleAdNetworkHeartbeatSuccess(object _sender, Altetia.Net.RESTServiceEventArgs _e)
		{
			AdNetworkHeartbeatService service = (AdNetworkHeartbeatService)_e.Service;
			int chips = SumChips(service.TapjoyTransactions) + SumChips(service.AdColonyTransactions)
				+ SumChips(service.VungleTransactions) + SumChips(service.AppLovinTransactions)
				+ SumChips(service.FyberTransactions);
			if (chips > 0 && UserData != null)
			{
				UserData.ChangeChips(chips);
			}
		}

		private static int SumChips(List<AdTransactionVO> _transactions)
		{
			int chips = 0;
			if (_transactions != null)
			{
				foreach (AdTransactionVO transaction in _transactions)
				{
					chips += transaction.Chips;
				}
			}
			return chips;
		}
		#endregion
	}
}
