// Stand-in for the game server: answers the game's service calls over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LottoServer
{
	/// <summary>
	/// Every endpoint the game's services call (all GET), each computing its reply from the query
	/// and the in-memory State. Replies are encrypted as the client decrypts them: base64 of
	/// Blowfish ECB for the "2.0" services, hex for the older ones, when the config turns response
	/// encryption on (the config reply itself always). Also serves the asset bundles (a zip of the
	/// files in Bundles/&lt;LibraryKey&gt;/) and blank images. A request a handler refuses outright
	/// (it answers null) gets 409 Conflict.
	/// </summary>
	public class GameServer
	{
		/// <summary>
		/// The shared key the game decrypts with (ServerConstants.SHARED_KEY_HEX); the environment
		/// variable LOTTO_SHARED_KEY_HEX overrides it.
		/// </summary>
		public const string DEFAULT_SHARED_KEY_HEX = "594f55525f5348415245445f4b4559";

		private static readonly byte[] BLANK_PNG = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		private enum ReplyForm
		{
			PLAIN,
			LOTTO,
			LOTTO_20,
			LOTTO_20_ENCRYPTED
		}

		private class Route
		{
			public ReplyForm Form;
			public Func<NameValueCollection, JObject> Handler;
		}

		private readonly Dictionary<string, Route> m_Routes = new Dictionary<string, Route>();
		private readonly Dictionary<string, byte[]> m_BundleFiles = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		private readonly State m_State = new State();
		private long m_NextAdTransactionID = 1;
		private HttpListener m_Listener;
		private Thread m_Thread;
		private Blowfish m_Cipher;

		/// <summary>
		/// The lowest build that may run; a lower build is made to update. Null: the build the
		/// request names (no update forced).
		/// </summary>
		public string MinAppVersion;
		/// <summary>
		/// The build below which an update is recommended. Null: the build the request names.
		/// </summary>
		public string RecAppVersion;
		public bool IsMaintenanceMode;
		/// <summary>
		/// A cheat code that every blast mode draw plays as if the game had sent it: "5-matcher",
		/// "blast-win-N" (N BLAST letters), "collection-item-gained" (a treasure ball on the first
		/// ticket) or "level-up" (the next level that unlocks a room). Null: each draw as the request asks.
		/// </summary>
		public string ForceDraw;
		public bool ResponseEncryption = true;
		public string SharedKeyHex = Environment.GetEnvironmentVariable("LOTTO_SHARED_KEY_HEX") ?? DEFAULT_SHARED_KEY_HEX;
		/// <summary>
		/// Files each lotto card played as played this many days ago, so one run can show its
		/// draw's results and partial wins (LOTTO_PLAY_DAYS_AGO).
		/// </summary>
		public int PlayDaysAgo = Convert.ToInt32(Environment.GetEnvironmentVariable("LOTTO_PLAY_DAYS_AGO") ?? "0");
		/// <summary>
		/// The number of a lotto card's picks that the draw of its day matches, when the draw is
		/// made by the first card played for that day. Negative: each draw at random.
		/// </summary>
		public int DrawMatches = -1;
		/// <summary>
		/// The folder holding one folder of files per asset bundle, named after its library.
		/// </summary>
		public string BundlesFolder = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "Bundles");
		/// <summary>
		/// The file keeping the players with an account (an e-mail and password, or Facebook) from
		/// one run of the server to the next; null keeps none.
		/// </summary>
		public string AccountsFile;
		/// <summary>
		/// The segment promotion each player is given once, on the next load of their user:
		/// "CODE:chips:QUANTITY" or "CODE:tokens:QUANTITY" (the environment variable
		/// LOTTO_SEGMENT_REWARD). Null: none.
		/// </summary>
		public string SegmentReward = Environment.GetEnvironmentVariable("LOTTO_SEGMENT_REWARD");
		/// <summary>
		/// Whether the game coaches new players; LOTTO_TUTORIALS=off turns the tutorials off.
		/// </summary>
		public bool TutorialEnabled = Environment.GetEnvironmentVariable("LOTTO_TUTORIALS") != "off";
		/// <summary>
		/// The gift requests friends sent to the local Facebook player, as the Facebook stand-in
		/// shows them: "REQUEST_ID:FRIEND_ID,..." (the environment variable LOTTO_FB_REQUESTS).
		/// </summary>
		public string FacebookRequests = Environment.GetEnvironmentVariable("LOTTO_FB_REQUESTS");
		/// <summary>
		/// The chips a new player starts with (the environment variable LOTTO_NEW_USER_CHIPS).
		/// </summary>
		public int NewUserChips = Convert.ToInt32(Environment.GetEnvironmentVariable("LOTTO_NEW_USER_CHIPS") ?? NEW_USER_CHIPS.ToString());

		/// <summary>
		/// "http://127.0.0.1:PORT/" once started: the game's Environment.
		/// </summary>
		public string BaseURL { get; private set; }

		public State State
		{
			get { return m_State; }
		}

		public GameServer()
		{
			AddRoutes();
		}

		public void Start(int _port)
		{
			m_Cipher = new Blowfish(SharedKeyHex);
			if (AccountsFile != null && File.Exists(AccountsFile))
			{
				foreach (UserState user in JsonConvert.DeserializeObject<List<UserState>>(File.ReadAllText(AccountsFile)))
				{
					m_State.AddUser(user);
				}
			}
			BaseURL = "http://127.0.0.1:" + _port + "/";
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add(BaseURL);
			m_Listener.Start();
			m_Thread = new Thread(Listen) { IsBackground = true, Name = "LottoServer" };
			m_Thread.Start();
		}

		public void Stop()
		{
			if (m_Listener == null)
			{
				return;
			}
			m_Listener.Close();
			m_Listener = null;
			m_Thread.Join(2000);
		}

		private void Listen()
		{
			HttpListener listener = m_Listener;
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		private void Answer(HttpListenerContext _context)
		{
			HttpListenerResponse response = _context.Response;
			try
			{
				string path = _context.Request.Url.AbsolutePath.TrimStart('/');
				NameValueCollection query = _context.Request.QueryString;
				Console.WriteLine("[LottoServer] GET " + _context.Request.Url.PathAndQuery);

				byte[] body;
				string contentType = "text/plain; charset=utf-8";
				Route route;
				if (m_Routes.TryGetValue(path, out route))
				{
					JObject reply;
					lock (m_State)
					{
						reply = route.Handler(query);
						SaveAccounts();
					}
					if (reply == null)
					{
						response.StatusCode = 409;
						reply = new JObject { ["status"] = "refused" };
					}
					body = Encoding.UTF8.GetBytes(Encode(reply.ToString(Formatting.None), route.Form));
				}
				else if (path.StartsWith("bundles/", StringComparison.Ordinal) && path.EndsWith(".unity3d", StringComparison.Ordinal))
				{
					body = BundleFile(path.Substring(path.LastIndexOf('/') + 1));
					contentType = "application/octet-stream";
				}
				else if (path.StartsWith("images/", StringComparison.Ordinal))
				{
					body = BLANK_PNG;
					contentType = "image/png";
				}
				else
				{
					body = null;
				}

				if (body == null)
				{
					response.StatusCode = 404;
					body = Encoding.UTF8.GetBytes("not found: " + path);
				}
				response.ContentType = contentType;
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine("[LottoServer] " + e);
				response.StatusCode = 500;
			}
			finally
			{
				response.Close();
			}
		}

		private string Encode(string _json, ReplyForm _form)
		{
			switch (_form)
			{
				case ReplyForm.LOTTO_20_ENCRYPTED:
					return Convert.ToBase64String(m_Cipher.Encrypt_ECB(Encoding.UTF8.GetBytes(_json)));
				case ReplyForm.LOTTO_20:
					return ResponseEncryption ? Encode(_json, ReplyForm.LOTTO_20_ENCRYPTED) : _json;
				case ReplyForm.LOTTO:
					return ResponseEncryption ? m_Cipher.Encrypt_ECB(_json) : _json;
				default:
					return _json;
			}
		}

		private void SaveAccounts()
		{
			if (AccountsFile != null)
			{
				File.WriteAllText(AccountsFile, JsonConvert.SerializeObject(m_State.Users.Where(_u => _u.Password != null || _u.FacebookID.Length > 0), Formatting.Indented));
			}
		}

		private void Add(string _path, ReplyForm _form, Func<NameValueCollection, JObject> _handler)
		{
			m_Routes[_path] = new Route { Form = _form, Handler = _handler };
		}

		private void AddRoutes()
		{
			Add("api/1.0/app/config", ReplyForm.LOTTO_20_ENCRYPTED, Config);
			Add("api/1.0/app/check-promo", ReplyForm.PLAIN, CheckPromo);
			Add("debug/log-error", ReplyForm.LOTTO, LogError);
			Add("adnetwork/heartbeat", ReplyForm.LOTTO, AdNetworkHeartbeat);
			Add("adnetwork/callback", ReplyForm.PLAIN, AdNetworkCallback);

			Add("api/1.0/auth/load-guest-user", ReplyForm.LOTTO_20, LoadGuestUser);
			Add("api/1.0/auth/load-facebook-user", ReplyForm.LOTTO_20, LoadFacebookUser);
			Add("api/1.0/auth/load-email-user", ReplyForm.LOTTO_20, LoadEmailUser);
			Add("api/1.0/auth/facebook-connect", ReplyForm.LOTTO_20, ConnectFacebook);
			Add("login", ReplyForm.LOTTO, Login);
			Add("mini-register", ReplyForm.LOTTO, MiniRegister);
			Add("validate-auth-ticket", ReplyForm.PLAIN, ValidateAuthTicket);
			Add("loadusertokenbalance", ReplyForm.LOTTO_20, LoadUserTokenBalance);
			Add("api/1.0/user/claim-daily-bonus", ReplyForm.LOTTO_20, ClaimDailyBonus);
			Add("settutorialflag", ReplyForm.LOTTO, SetTutorialFlag);
			Add("redeemFacebookBonus", ReplyForm.LOTTO, RedeemFacebookBonus);
			Add("redeemDravavanBonus", ReplyForm.LOTTO, RedeemDravavanBonus);

			Add("api/1.0/lotto/check-lotto-path", ReplyForm.LOTTO_20, CheckLottoPath);
			Add("api/1.1/lotto/load-lotto-path", ReplyForm.LOTTO_20, LoadLottoPath);
			Add("api/1.0/lotto/play-lotto-card", ReplyForm.LOTTO_20, PlayLottoCard);
			Add("api/1.0/lotto/play-bonus-game", ReplyForm.LOTTO_20, PlayBonusGame);
			Add("api/1.0/user/play-bonus-scratch-card", ReplyForm.LOTTO_20, PlayBonusScratchCard);
			Add("api/1.1/lotto/show-non-power-prize-lotto-results", ReplyForm.LOTTO_20, _q => LottoResults(_q, false));
			Add("api/1.1/lotto/show-power-prize-lotto-results", ReplyForm.LOTTO_20, _q => LottoResults(_q, true));

			Add("getlottoticketnumbers", ReplyForm.LOTTO, GetTickets);
			Add("createlottoticketnumber", ReplyForm.LOTTO, CreateTicket);
			Add("playlottogame", ReplyForm.LOTTO, PlayLottoGame);
			Add("playprizewheelminigameservice", ReplyForm.LOTTO, PlayPrizeWheel);
			Add("playhighlowminigame", ReplyForm.LOTTO, PlayHighLow);
			Add("balloonGamePick", ReplyForm.LOTTO, PlayBalloons);
			Add("redeemcollection", ReplyForm.LOTTO, RedeemCollection);
			Add("winners", ReplyForm.LOTTO, Winners);
			Add("checkgiftstatus", ReplyForm.LOTTO, CheckGiftStatus);
			Add("sendgift", ReplyForm.LOTTO, SendGift);
			Add("redeemgift", ReplyForm.LOTTO, RedeemGift);
		}

		#region Start-up

		/// <summary>
		/// AppDataVO: launch settings for the platform the request names, the bundle host (this
		/// server), the game rules and the copy.
		/// </summary>
		private JObject Config(NameValueCollection _query)
		{
			string device = Text(_query, "device");
			string platform = device.Equals("ios", StringComparison.OrdinalIgnoreCase) ? "iOS" : device.ToUpperInvariant();
			string build = Text(_query, "appVersion");
			if (build.Length == 0 || !build.Split('.').All(_part => _part.Length > 0 && _part.All(char.IsDigit)))
			{
				build = "0";
			}
			string minVersion = MinAppVersion ?? build;
			string recVersion = RecAppVersion ?? build;

			JObject launch = new JObject
			{
				["MinAppVersioniOS"] = minVersion,
				["RecAppVersioniOS"] = recVersion,
				["WipeCacheAppVersioniOS"] = "0",
				["MinAppVersionAndroid"] = minVersion,
				["RecAppVersionAndroid"] = recVersion,
				["WipeCacheAppVersionAndroid"] = "0",
				["RequestEncryption"] = false,
				["response.encryption"] = ResponseEncryption,
				["CacheClearMainBundles_" + platform + "_2.2"] = string.Empty,
				["CacheClearPathBundles_" + platform + "_2.2"] = string.Empty,
				["AggLibVO_" + platform + "_2.2"] = AggregateLibraries()
			};

			JObject config = new JObject
			{
				["externalBundleHostUrl"] = BaseURL + "bundles/",
				["tutorialEnabled"] = TutorialEnabled,
				["prizeWheelResetTime"] = PRIZE_WHEEL_RESET_SECONDS,
				["scratchCardResetTime"] = SCRATCH_CARD_RESET_SECONDS,
				["scratchCardIsEnabled"] = true,
				["powerPrizeDrawDay"] = (int)POWER_PRIZE_DRAW_DAY,
				["mainMenuDynamicImageEnabled"] = true,
				["mainMenuDynamicImageUrl"] = BaseURL + "images/main-menu.png",
				["cashInfoUrl"] = BaseURL + "pages/cash-info",
				["privacyPolicyUrl"] = BaseURL + "pages/privacy-policy",
				["rulesBaseUrl"] = BaseURL + "pages/rules/",
				["factsBaseUrl"] = BaseURL + "pages/facts/",
				["rulesPathScratchCardDay"] = "scratch-card-day",
				["rulesPathScratchCardNight"] = "scratch-card-night",
				["factsPathScratchCardDay"] = "scratch-card-day",
				["factsPathScratchCardNight"] = "scratch-card-night",
				["androidGooglePlayStoreUrl"] = BaseURL + "pages/store",
				["placements"] = new JObject { ["app_launch"] = "tapjoy", ["main_menu"] = "tapjoy", ["main_menu_reload"] = "tapjoy", ["lobby_load"] = "tapjoy", ["level_up"] = "tapjoy", ["theme_unlock"] = "tapjoy", ["main_menu_mg"] = "tapjoy", ["timed_interval"] = "tapjoy" },
				["bigHitThreshold"] = BIG_HIT_CHIPS,
				["bigHitThresholdTokens"] = 500,
				["upsightTimedInterval"] = 300,
				["tokenExchangeConnectionBonus"] = TOKEN_EXCHANGE_CONNECTION_BONUS,
				["facebookConnectionBonus"] = FACEBOOK_CONNECTION_BONUS,
				["tapjoyDirectVideoReward"] = VIDEO_REWARD_CHIPS,
				["dailyRewardTokenBonus"] = new JArray(DAILY_TOKEN_BONUS),
				["lottoPathScratchCardFakeCashValues"] = "1,2,5,10,20,50,100",
				["blastModeMoreGamesEnabled"] = true,
				["authTicketExpiration"] = AUTH_TICKET_MINUTES
			};

			JObject api = new JObject
			{
				["appsFlyerEnabled"] = true,
				["appsFlyerAndroidDevKey"] = "appsflyer-dev-key",
				["appsFlyeriOSDevKey"] = "appsflyer-dev-key",
				["appleId"] = "0",
				["googleAnalyticsEnabled"] = true,
				["googleAnalyticsTrackingId"] = "UA-0-0",
				["googleConversionTrackingEnabled"] = true,
				["googleTrackingConversionId"] = "0",
				["googleTrackingConversionLabelOnStart"] = "on-start",
				["googleTrackingConversionIsRepeatableOnStart"] = false,
				["googleTrackingConversionLabelOnThemeUnlock"] = "on-theme-unlock",
				["googleTrackingConversionIsRepeatableOnThemeUnlock"] = true,
				["growMobileEnabled"] = true,
				["shouldTrackGrowMobileAndroid"] = true,
				["leanplumEnabled"] = true,
				["leanplumAppId"] = "leanplum-app",
				["leanplumProdKey"] = "leanplum-key",
				["leanplumGcmSenderId"] = "0",
				["tapjoyEnabled"] = true,
				["fyberEnabled"] = true,
				["fyberAppIdAndroid"] = "fyber-app",
				["fyberSecurityTokenAndroid"] = "fyber-token",
				["trusteEnabled"] = true,
				["trusteAccessTokenProd"] = "truste-access",
				["trusteRefreshTokenProd"] = "truste-refresh",
				["trusteAppIdProd"] = "truste-app",
				["trusteSignedClientIdProd"] = "truste-client",
				["trusteHasClientPrefUrlProd"] = false
			};

			JObject reply = Ok20();
			reply["maintenanceMode"] = IsMaintenanceMode;
			reply["launch"] = launch;
			reply["config"] = config;
			reply["api"] = api;
			reply["copy"] = new JObject
			{
				["CP_ErrorServerMaintenanceHeader"] = "Down For Maintenance",
				["CP_ErrorServerMaintenanceBody"] = "The game server is being updated.\\n\\nPlease check back later.",
				["CP_MAIN_MENU_WELCOME_CARDS_MODE"] = "Welcome {cv_name}! Your lotto cards are ready.",
				["CP_MAIN_MENU_WELCOME_BLAST_MODE"] = "Welcome {cv_name}! New lotto cards are coming soon.",
				["CP_LottoPathRegistrationPushModalBody"] = "Register to be eligible for the prizes of your lotto cards!",
				["CP_LottoPathRegistrationPushModalBtn"] = "REGISTER",
				["CP_LOTTO_PATH_REGISTRATION_PUSH_MODAL_FOOTER"] = "Only registered players can win the prizes.",
				["CP_DIW_HIW_TITLE"] = "How It Works",
				["CP_DIW_HIW_PARAGRAPH_1"] = "Each lotto card you play is entered in its drawing.",
				["CP_DIW_HIW_PARAGRAPH_2"] = "After the drawing, the numbers you matched are marked on your card.",
				["CP_DIW_HIW_PARAGRAPH_3"] = "Tokens you won are added to your account; a cash prize shows its claim button.",
				["CP_CASH_INFO_HEADER"] = "Cash Prize",
				["CP_CASH_INFO_BODY"] = "You matched enough numbers for a cash prize. Learn how to claim it.",
				["CP_CASH_INFO_BTN_OK"] = "LEARN MORE",
				["CP_CASH_INFO_BTN_CANCEL"] = "CLOSE",
				["CP_LOTTO_CARDS_TUTORIAL_MESSAGE"] = "This is your Power Number! Match it in the drawing to boost your winnings.",
				["CP_LOTTO_CARDS_TUTORIAL_BUTTON_OKAY"] = "CONTINUE",
				["CP_HighLowGameOverHeader"] = "Sorry {cv_name}!",
				["CP_HighLowGameOverBody"] = "The card did not match. Better luck next time!",
				["CP_HighLowGameOverBtn"] = "OK",
				["CP_RescueVideoHeader"] = "Win it back!",
				["CP_RescueVideoBody"] = "Watch a video to get your bet back.",
				["CP_RescueVideoYesBtn"] = "WATCH",
				["CP_RescueVideoNoBtn"] = "NO THANKS"
			};
			reply["gamePlayLottoMode"] = LottoModeRules();
			reply["gamePlayBlastMode"] = BlastModeRules();
			reply["dravavanLevels"] = new JObject { ["info"] = new JArray(DravavanLevels().Select(_l => new JObject { ["tokenAmount"] = _l.Item1, ["name"] = _l.Item2 })) };
			return reply;
		}

		/// <summary>
		/// The promotion a promo key names: one transaction granting tokens when the key ends in a
		/// number (SPRING500: 500 tokens), booked to the player at once. A key is used once per
		/// player; used again it is refused with error 202.
		/// </summary>
		private JObject CheckPromo(NameValueCollection _query)
		{
			string promoKey = Text(_query, "promo-key");
			if (promoKey.Length == 0)
			{
				return Error20(1, "missing promo-key");
			}
			UserState user = m_State.FindUser(Text(_query, "gmt"), null);
			if (user != null && user.UserType == USER_TYPE_GUEST)
			{
				return Error20(206, "guest users must register to use a promotion");
			}
			if (user != null && user.UserType == USER_TYPE_MINIREG)
			{
				return Error20(207, "mini-registered users must complete their registration to use a promotion");
			}
			if (user == null)
			{
				return Error20(203, "unknown player");
			}
			if (!user.UsedPromoKeys.Add(promoKey))
			{
				return Error20(202, "this promotion was already used");
			}
			JObject reply = Ok20();
			reply["launchActivities"] = new JArray();
			reply["transactions"] = new JArray();
			string digits = new string(promoKey.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
			int tokens;
			if (int.TryParse(digits, out tokens) && tokens > 0)
			{
				user.Tokens += tokens;
				((JArray)reply["transactions"]).Add(new JObject { ["transactionType"] = "reward", ["responseData"] = new JObject { ["rewardType"] = "dravavan_tokens", ["quantity"] = tokens } });
			}
			return reply;
		}

		/// <summary>
		/// A failed call the client reports (its URL).
		/// </summary>
		private JObject LogError(NameValueCollection _query)
		{
			Console.WriteLine("[LottoServer] the client reports a failed call: " + Text(_query, "url"));
			return Ok();
		}

		/// <summary>
		/// The chips the ad networks credited to the player since the last heartbeat, by network.
		/// </summary>
		private JObject AdNetworkHeartbeat(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			JObject reply = Ok();
			foreach (string network in new[] { "Tapjoy", "AdColony", "Vungle", "Applovin", "Fyber" })
			{
				reply[network + "Transactions"] = new JArray((user == null ? new List<KeyValuePair<string, int>>() : user.AdTransactions)
					.Where(_t => string.Equals(_t.Key, network, StringComparison.OrdinalIgnoreCase))
					.Select(_t => new JObject { ["TransactionID"] = (m_NextAdTransactionID++).ToString(), ["Chips"] = _t.Value }));
			}
			if (user != null)
			{
				user.AdTransactions.Clear();
			}
			return reply;
		}

		/// <summary>
		/// An ad network's reward call for a user (gmt or Facebook ID): a rewarded video watched to
		/// its end credits the video reward; other placements earn nothing.
		/// </summary>
		private JObject AdNetworkCallback(NameValueCollection _query)
		{
			string userID = Text(_query, "user");
			UserState user = m_State.FindUser(userID, null, userID);
			if (user == null)
			{
				return Bad("user", "unknown user");
			}
			string placement = Text(_query, "placement");
			if (placement == "free_chips_directvideo" || placement == "rewarded_video")
			{
				user.Chips += VIDEO_REWARD_CHIPS;
				user.AdTransactions.Add(new KeyValuePair<string, int>(Text(_query, "network"), VIDEO_REWARD_CHIPS));
			}
			return Ok();
		}

		#endregion

		#region Users

		private const int USER_TYPE_GUEST = 0;
		private const int USER_TYPE_GOLD = 1;
		private const int USER_TYPE_MINIREG = 3;
		private const int USER_TYPE_FB_ONLY = 4;
		private const int NEW_USER_CHIPS = 5000;
		private const int NEW_USER_TOKENS = 100;
		private const int TOKEN_EXCHANGE_CONNECTION_BONUS = 500;
		private const int FACEBOOK_CONNECTION_BONUS = 1000;
		private const int VIDEO_REWARD_CHIPS = 100;
		private static readonly int[] DAILY_TOKEN_BONUS = { 0, 100, 150, 200, 250, 300, 400, 500 };
		private const int DAILY_CHIPS_BONUS_PER_DAY = 500;

		private UserState NewUser(int _userType, string _gmt = null)
		{
			UserState user = m_State.CreateUser(_userType, _gmt);
			user.Chips = NewUserChips;
			user.Tokens = NEW_USER_TOKENS;
			user.UnlockedThemes.Add(ThemeID(0));
			return user;
		}

		/// <summary>
		/// A fully registered e-mail account, as one made on the website, held from the start.
		/// </summary>
		public void AddAccount(string _email, string _password, string _fullName)
		{
			lock (m_State)
			{
				UserState user = m_State.FindByEmail(_email) ?? NewUser(USER_TYPE_GOLD);
				user.UserType = USER_TYPE_GOLD;
				user.IsFullRegistered = true;
				user.Email = _email;
				user.Password = _password;
				user.FullName = _fullName;
				SaveAccounts();
			}
		}

		/// <summary>
		/// The user a request names (see State.FindUser); a gmt the server has not seen (a player
		/// kept from an earlier run of the server) becomes a new player with that gmt. Null when the
		/// request names no one.
		/// </summary>
		private UserState User(string _gmt, string _email, string _facebookID = null)
		{
			UserState user = m_State.FindUser(_gmt, _email, _facebookID);
			if (user == null && !string.IsNullOrEmpty(_gmt))
			{
				user = NewUser(USER_TYPE_GUEST, _gmt);
				user.Email = _email ?? string.Empty;
			}
			return user;
		}

		/// <summary>
		/// A guest: the one the gmt names, or a new one when the request has none.
		/// </summary>
		private JObject LoadGuestUser(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), null) ?? NewUser(USER_TYPE_GUEST);
			return UserData(user);
		}

		/// <summary>
		/// The player of a Facebook account (by its business ID, then e-mail), made on the first
		/// sign-in. With no confirmed e-mail, the accounts registered under the Facebook e-mail are
		/// suggested first; an e-mail of another Facebook account is to be confirmed anew; a guest
		/// already known for the device is merged in when asked.
		/// </summary>
		private JObject LoadFacebookUser(NameValueCollection _query)
		{
			string businessID = Text(_query, "fbBusinessId");
			string confirmedEmail = Text(_query, "confirmedEmail");
			string email = confirmedEmail.Length > 0 ? confirmedEmail : Text(_query, "email");
			UserState local = m_State.FindUser(Text(_query, "gmt"), null);
			UserState user = businessID.Length > 0 ? m_State.FindUser(null, null, businessID) : null;
			JObject reply = Ok20();
			if (user == null && confirmedEmail.Length == 0)
			{
				JArray suggestions = new JArray(m_State.Users.Where(_u => _u.Password != null && _u.FacebookID.Length == 0 && string.Equals(_u.Email, email, StringComparison.OrdinalIgnoreCase))
					.Select(_u => new JObject { ["email"] = _u.Email, ["maskedEmail"] = _u.Email.Substring(0, 1) + "***" + _u.Email.Substring(_u.Email.IndexOf('@')), ["tokenBalance"] = _u.Tokens, ["tokenTransactionDate"] = string.Empty }));
				if (suggestions.Count > 0)
				{
					reply["accountSuggestion"] = suggestions;
					return reply;
				}
			}
			user = user ?? m_State.FindByEmail(email);
			if (user != null && user.FacebookID.Length > 0 && user.FacebookID != businessID)
			{
				return Error20(-8193, "the e-mail address belongs to another Facebook account");
			}
			if (user == null)
			{
				user = User(Text(_query, "gmt"), null);
				if (user == null || user.UserType != USER_TYPE_GUEST)
				{
					user = NewUser(USER_TYPE_FB_ONLY);
				}
				user.UserType = USER_TYPE_FB_ONLY;
			}
			else if (local != null && local != user && local.UserType == USER_TYPE_GUEST)
			{
				if (!Flag(_query, "mergeAccounts"))
				{
					reply["mergeData"] = MergeData(local, user);
					return reply;
				}
				Merge(local, user);
			}
			if (businessID.Length > 0)
			{
				user.FacebookID = businessID;
			}
			if (email.Length > 0 && user.Email.Length == 0)
			{
				user.Email = email;
			}
			if (_query["fullName"] != null)
			{
				user.FullName = Text(_query, "fullName");
			}
			MergePrevious(user, _query);
			return UserData(user);
		}

		/// <summary>
		/// The player of an e-mail account the login or registration answered with.
		/// </summary>
		private JObject LoadEmailUser(NameValueCollection _query)
		{
			string email = Text(_query, "email");
			UserState user = User(Text(_query, "gmt"), email);
			if (user == null)
			{
				return Error20(100, "email");
			}
			if (email.Length > 0)
			{
				user.Email = email;
			}
			if (_query["fullName"] != null)
			{
				user.FullName = Text(_query, "fullName");
			}
			if (Flag(_query, "fullRegistered"))
			{
				user.IsFullRegistered = true;
				user.UserType = USER_TYPE_GOLD;
			}
			MergePrevious(user, _query);
			return UserData(user);
		}

		/// <summary>
		/// With mergeAccounts, the progress of the session the player came from (previousGmt /
		/// previousEmail) moves into this account and that session ends.
		/// </summary>
		private void MergePrevious(UserState _user, NameValueCollection _query)
		{
			if (!Flag(_query, "mergeAccounts"))
			{
				return;
			}
			UserState previous = m_State.FindUser(Text(_query, "previousGmt"), Text(_query, "previousEmail"));
			if (previous != null && previous != _user)
			{
				Merge(previous, _user);
			}
		}

		private static void Merge(UserState _previous, UserState _user)
		{
			_user.Chips += _previous.Chips;
			_user.Tokens += _previous.Tokens;
			_user.XP += _previous.XP;
			_user.Level = Math.Max(_user.Level, _previous.Level);
			_user.UnlockedThemes.UnionWith(_previous.UnlockedThemes);
			_previous.Chips = 0;
			_previous.Tokens = 0;
		}

		/// <summary>
		/// The two players of a merge: the previous one, whose progress moves, and the final one.
		/// </summary>
		private static JArray MergeData(UserState _previous, UserState _final)
		{
			return new JArray
			{
				new JObject { ["email"] = _previous.Email, ["level"] = _previous.Level, ["tokenTotal"] = _previous.Tokens, ["type"] = "previous" },
				new JObject { ["email"] = _final.Email, ["level"] = _final.Level, ["tokenTotal"] = _final.Tokens, ["type"] = "final" }
			};
		}

		/// <summary>
		/// Links a Facebook account (or a DRAVAVAN auth ticket) to the player.
		/// </summary>
		private JObject ConnectFacebook(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			string businessID = Text(_query, "fbBusinessId");
			if (businessID.Length > 0)
			{
				UserState owner = User(null, null, businessID);
				if (owner != null && owner != user && !Flag(_query, "mergeAccounts"))
				{
					JObject reply = Error20(-8194, "facebook account belongs to another player");
					reply["mergeData"] = MergeData(user, owner);
					return reply;
				}
				if (owner != null && owner != user)
				{
					user.Chips += owner.Chips;
					user.Tokens += owner.Tokens;
					owner.FacebookID = string.Empty;
				}
				user.FacebookID = businessID;
			}
			string authTicket = Text(_query, "authTicket");
			if (authTicket.Length > 0 && authTicket != user.AuthTicket)
			{
				return Error20(206, "authTicket");
			}
			return Ok20();
		}

		/// <summary>
		/// E-mail and password of a registered player: their uuid and a new auth ticket.
		/// </summary>
		private JObject Login(NameValueCollection _query)
		{
			UserState user = m_State.FindByEmail(Text(_query, "email"));
			if (user == null || user.Password == null)
			{
				return Bad("email", "No account uses this e-mail address.");
			}
			if (user.Password != Text(_query, "password"))
			{
				return Bad("password", "The password is not correct.");
			}
			return LoginReply(user);
		}

		/// <summary>
		/// Registers an e-mail and password after checking them.
		/// </summary>
		private JObject MiniRegister(NameValueCollection _query)
		{
			string email = Text(_query, "email").Trim();
			string password = Text(_query, "password");
			int at = email.IndexOf('@');
			if (at <= 0 || email.IndexOf('.', at) < 0)
			{
				return Bad("invalidEmail", "Please enter a valid e-mail address.");
			}
			if (!string.Equals(email, Text(_query, "confirmEmail").Trim(), StringComparison.OrdinalIgnoreCase))
			{
				return Bad("email", "The e-mail addresses do not match.");
			}
			if (password.Length < 6 || password != Text(_query, "confirmPassword"))
			{
				return Bad("userPassword", "The password must have at least 6 characters and match its confirmation.");
			}
			UserState user = m_State.FindByEmail(email);
			if (user != null && user.Password != null)
			{
				return Bad("emailAccountExists", "An account already uses this e-mail address.");
			}
			user = user ?? NewUser(USER_TYPE_MINIREG);
			user.UserType = USER_TYPE_MINIREG;
			user.Email = email;
			user.Password = password;
			return LoginReply(user);
		}

		private JObject LoginReply(UserState _user)
		{
			_user.AuthTicket = Guid.NewGuid().ToString("N");
			_user.AuthTicketIssued = DateTime.UtcNow;
			JObject reply = Ok();
			reply["uuid"] = _user.Gmt;
			reply["email"] = _user.Email;
			reply["fullName"] = _user.FullName;
			reply["fullRegister"] = _user.IsFullRegistered;
			reply["authTicket"] = _user.AuthTicket;
			reply["validateAuth"] = true;
			return reply;
		}

		/// <summary>
		/// An auth ticket is good for an hour (the config's AuthTicketExpiration) after the login
		/// that issued it.
		/// </summary>
		private JObject ValidateAuthTicket(NameValueCollection _query)
		{
			string ticket = Text(_query, "authTicket");
			UserState user = ticket.Length == 0 ? null : m_State.FindByAuthTicket(ticket);
			if (user == null || DateTime.UtcNow - user.AuthTicketIssued > TimeSpan.FromMinutes(AUTH_TICKET_MINUTES))
			{
				return Bad("authTicket", "The sign-in has expired. Please sign in again.");
			}
			return Ok();
		}

		private JObject LoadUserTokenBalance(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "uuid"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			JObject reply = Ok20();
			reply["Tokens"] = user.Tokens;
			return reply;
		}

		/// <summary>
		/// The main menu's daily token bonus: once a calendar day (UTC), growing with each day in a
		/// row up to the seventh.
		/// </summary>
		private JObject ClaimDailyBonus(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			JObject reply = Ok20();
			if (user.LastDailyBonus.Date == DateTime.UtcNow.Date)
			{
				reply["bonusClaimed"] = false;
				return reply;
			}
			user.ConsecutiveDays = ConsecutiveDays(user);
			user.LastDailyBonus = DateTime.UtcNow;
			user.Tokens += DAILY_TOKEN_BONUS[user.ConsecutiveDays];
			user.Chips += DAILY_CHIPS_BONUS_PER_DAY * user.ConsecutiveDays;
			reply["bonusClaimed"] = true;
			return reply;
		}

		/// <summary>
		/// The day of the run a bonus claimed today would be: one more than the last claim's when
		/// that was yesterday, else 1; after the seventh day it starts again.
		/// </summary>
		private static int ConsecutiveDays(UserState _user)
		{
			if (_user.LastDailyBonus.Date == DateTime.UtcNow.Date)
			{
				return _user.ConsecutiveDays;
			}
			if (_user.LastDailyBonus.Date == DateTime.UtcNow.Date.AddDays(-1) && _user.ConsecutiveDays < DAILY_TOKEN_BONUS.Length - 1)
			{
				return _user.ConsecutiveDays + 1;
			}
			return 1;
		}

		private JObject SetTutorialFlag(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "uuid"), Text(_query, "email"));
			string step = Text(_query, "value");
			if (user == null || step.Length == 0)
			{
				return Bad("uuid", "unknown user or tutorial step");
			}
			user.Tutorials.Remove(step);
			if (Flag(_query, "flag"))
			{
				user.Tutorials.Add(step);
			}
			return Ok();
		}

		private JObject RedeemFacebookBonus(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "uuid"), Text(_query, "email"));
			if (user == null || user.FacebookID.Length == 0)
			{
				return Bad("facebook", "Connect with Facebook to collect this bonus.");
			}
			if (user.HasCollectedFacebookBonus)
			{
				return Bad("alreadyRedeemed", "This bonus was already collected.");
			}
			user.HasCollectedFacebookBonus = true;
			user.Chips += FACEBOOK_CONNECTION_BONUS;
			return Ok();
		}

		private JObject RedeemDravavanBonus(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "uuid"), Text(_query, "email"));
			if (user == null || user.Password == null)
			{
				return Bad("account", "Sign in with a DRAVAVAN account to collect this bonus.");
			}
			if (user.HasCollectedDravavanBonus)
			{
				return Bad("alreadyRedeemed", "This bonus was already collected.");
			}
			user.HasCollectedDravavanBonus = true;
			user.Tokens += TOKEN_EXCHANGE_CONNECTION_BONUS;
			return Ok();
		}

		/// <summary>
		/// UserDataSRVO: the player, their progress, themes, collections and daily bonuses.
		/// </summary>
		private JObject UserData(UserState _user)
		{
			bool dailyAvailable = _user.LastDailyBonus.Date != DateTime.UtcNow.Date;
			int days = ConsecutiveDays(_user);
			JArray redeemedSegments = new JArray();
			string[] segment = string.IsNullOrEmpty(SegmentReward) ? null : SegmentReward.Split(':');
			if (segment != null && segment.Length == 3 && _user.RedeemedSegments.Add(segment[0]))
			{
				bool isTokens = segment[1] == "tokens";
				int quantity = int.Parse(segment[2]);
				if (isTokens)
				{
					_user.Tokens += quantity;
				}
				else
				{
					_user.Chips += quantity;
				}
				redeemedSegments.Add(new JObject { ["name"] = segment[0], ["segmentCode"] = segment[0], ["copy"] = "A gift for our " + segment[0] + " players!", ["imagePath"] = BaseURL + "images/segment.png", ["rewardType"] = isTokens ? 1 : 0, ["quantity"] = quantity });
			}
			JObject reply = Ok20();
			reply["user"] = new JObject { ["id"] = _user.ID, ["gmt"] = _user.Gmt, ["userType"] = _user.UserType };
			reply["userData"] = new JObject
			{
				["id"] = _user.ID,
				["xp"] = _user.XP,
				["chips"] = _user.Chips,
				["tokens"] = _user.Tokens,
				["level"] = _user.Level,
				["totalChipsWon"] = _user.TotalChipsWon,
				["gamesPlayed"] = _user.GamesPlayed,
				["numbersMatched"] = _user.NumbersMatched,
				["isSFXMuted"] = false,
				["isMusicMuted"] = false,
				["isTutorialModeEnabled"] = true,
				["hasCollectedDravavanBonus"] = _user.HasCollectedDravavanBonus,
				["hasCollectedFacebookBonus"] = _user.HasCollectedFacebookBonus,
				["facebookLiked"] = false,
				["facebookFriendCount"] = 0,
				["facebookSuperFan"] = false,
				["isFullRegistered"] = _user.IsFullRegistered,
				["consecutiveDays"] = days,
				["hasCollectedDailyBonus"] = !dailyAvailable,
				["powerPrizePick"] = 0,
				["facebookId"] = _user.FacebookID
			};
			reply["currentSegments"] = new JArray();
			reply["redeemedSegmentPromos"] = redeemedSegments;
			reply["giftTotal"] = GiftsTo(_user).Count;
			reply["lastPrizeWheelTransaction"] = UnixMillis(_user.LastPrizeWheel);
			reply["lastScratchCardTransaction"] = UnixMillis(_user.LastScratchCard);
			reply["tutorials"] = new JArray(_user.Tutorials.Select(_t => new JObject { ["value"] = _t }));
			reply["themes"] = new JArray(THEMES.Select((_t, _i) => new JObject { ["id"] = ThemeID(_i), ["isUnlocked"] = _user.UnlockedThemes.Contains(ThemeID(_i)) }));
			reply["collectionSets"] = new JArray(THEMES.Select((_t, _i) => CollectionSet(_user, ThemeID(_i))));
			reply["validateAuth"] = _user.AuthTicket != null;
			reply["dailyBonuses"] = new JArray
			{
				new JObject { ["bonusName"] = "mainMenu", ["bonusAmountType"] = 1, ["bonusAmount"] = DAILY_TOKEN_BONUS[days], ["consecutiveDays"] = days, ["bonusAvailable"] = dailyAvailable },
				new JObject { ["bonusName"] = "blastMode", ["bonusAmountType"] = 0, ["bonusAmount"] = DAILY_CHIPS_BONUS_PER_DAY * days, ["consecutiveDays"] = days, ["bonusAvailable"] = dailyAvailable }
			};
			return reply;
		}

		private static JObject CollectionSet(UserState _user, string _themeID)
		{
			HashSet<string> owned = Owned(_user, _themeID);
			return new JObject
			{
				["id"] = _themeID,
				["items"] = new JArray(Enumerable.Range(1, COLLECTION_ITEMS).Select(_i => new JObject { ["id"] = CollectionItemID(_themeID, _i), ["isOwned"] = owned.Contains(CollectionItemID(_themeID, _i)) })),
				["hasBeenCollected"] = owned.Count == COLLECTION_ITEMS,
				["hasBeenRedeemed"] = _user.RedeemedSets.Contains(_themeID)
			};
		}

		private static HashSet<string> Owned(UserState _user, string _themeID)
		{
			HashSet<string> owned;
			if (!_user.CollectedItems.TryGetValue(_themeID, out owned))
			{
				owned = new HashSet<string>();
				_user.CollectedItems[_themeID] = owned;
			}
			return owned;
		}

		#endregion

		#region Lotto path

		private const string STEP_LOTTO_CARD = "LottoCard";
		private const string STEP_SCRATCH_CARD = "ScratchCard";
		private const string STEP_PRIZE_WHEEL = "PrizeWheel";
		private const string STEP_MESSAGE = "Message";
		private const string STEP_POWER_BALL = "PowerBall";
		private const int DAYTIME_PICKS = 7;
		private const int DAYTIME_NUMBERS = 35;
		private const int POWER_PICKS = 8;
		private const int POWER_NUMBERS = 40;
		private const int POWER_BALL_NUMBERS = 10;
		private const int POWER_PRIZE_DOLLARS = 1000000;
		private const DayOfWeek POWER_PRIZE_DRAW_DAY = DayOfWeek.Saturday;
		private const int MESSAGE_REWARD_TOKENS = 250;
		private const int SCRATCH_CASH_ODDS = 50;
		private const int SCRATCH_CASH_DOLLARS = 10;
		private static readonly int[] PICK_7 = { 0, 0, 5, 10, 50, 250, 1000, 5000 };
		private static readonly int[] PICK_7_CASH = { 0, 0, 0, 0, 0, 0, 0, 1000 };
		private static readonly int[] PICK_8 = { 0, 0, 5, 10, 50, 250, 1000, 5000, 10000 };
		private static readonly int[] PICK_8_CASH = { 0, 0, 0, 0, 0, 0, 0, 0, 5000 };
		private static readonly int[] PICK_8_POWER = { 0, 5, 10, 50, 250, 1000, 5000, 10000, 25000 };
		private static readonly int[] PICK_8_POWER_CASH = { 0, 0, 0, 0, 0, 0, 0, 1000, POWER_PRIZE_DOLLARS };

		/// <summary>
		/// The day's path, in order: (set item ID, step type, name, progress bar type).
		/// </summary>
		private static readonly Tuple<int, string, string, string>[] PATH_STEPS =
		{
			Tuple.Create(1, STEP_LOTTO_CARD, "Daytime Lotto Card", "Card"),
			Tuple.Create(2, STEP_SCRATCH_CARD, "Lucky Scratch Card", "Card"),
			Tuple.Create(3, STEP_LOTTO_CARD, "Power Prize Lotto Card", "VIPCard"),
			Tuple.Create(6, STEP_POWER_BALL, "Power Prize Bonus Game", "Prize"),
			Tuple.Create(4, STEP_PRIZE_WHEEL, "Prize Wheel", "Prize"),
			Tuple.Create(7, STEP_SCRATCH_CARD, "Big Scratch Card", "Card"),
			Tuple.Create(5, STEP_MESSAGE, "Daily Reward", "Prize")
		};

		private const int STEP_POWER_PRIZE_CARD = 3;
		private const int STEP_SCRATCH_CARD_7_OF_15 = 7;

		/// <summary>
		/// The steps done today (a new day starts the path over).
		/// </summary>
		private static HashSet<int> StepsDone(UserState _user)
		{
			if (_user.PathDay != DateTime.UtcNow.Date)
			{
				_user.PathDay = DateTime.UtcNow.Date;
				_user.PathStepsDone.Clear();
			}
			return _user.PathStepsDone;
		}

		private static bool IsDaytime()
		{
			int hour = DateTime.UtcNow.Hour;
			return hour >= 6 && hour < 18;
		}

		/// <summary>
		/// The power prize draw that settles a card played on a day: the next draw day (the config's
		/// PowerPrizeDrawDay) from that day on.
		/// </summary>
		private static DateTime PowerPrizeDrawDay(DateTime _playDay)
		{
			DateTime day = _playDay.Date;
			while (day.DayOfWeek != POWER_PRIZE_DRAW_DAY)
			{
				day = day.AddDays(1);
			}
			return day;
		}

		private JObject CheckLottoPath(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			bool active = StepsDone(user).Count < PATH_STEPS.Length;
			JObject reply = Ok20();
			reply["lottoPathActive"] = active;
			reply["timeOfDay"] = IsDaytime() ? "Daytime" : "Twilight";
			reply["powerPrizeValue"] = POWER_PRIZE_DOLLARS;
			reply["nextPlayTime"] = active ? 0 : UnixMillis(DateTime.UtcNow.Date.AddDays(1));
			AddPartialWin(reply, user);
			return reply;
		}

		/// <summary>
		/// The next path step not done today, or the one the request names. A scratch card or prize
		/// wheel is settled as it is handed out (the game only reveals it); a lotto card on its
		/// play, a message on its claim.
		/// </summary>
		private JObject LoadLottoPath(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			HashSet<int> done = StepsDone(user);
			int setItemID = Number(_query, "pathGameSetItemId");
			Tuple<int, string, string, string> step = setItemID > 0
				? PATH_STEPS.FirstOrDefault(_s => _s.Item1 == setItemID && !done.Contains(_s.Item1))
				: PATH_STEPS.FirstOrDefault(_s => !done.Contains(_s.Item1));

			JObject reply = Ok20();
			if (step != null)
			{
				reply["game"] = PathElement(user, step);
			}
			reply["progressBar"] = new JObject
			{
				["type"] = "Card",
				["items"] = new JArray(PATH_STEPS.Select(_s => new JObject { ["completed"] = done.Contains(_s.Item1), ["type"] = _s.Item4, ["label"] = _s.Item3 }))
			};
			reply["bonusPlayAllowed"] = IsBonusScratchAllowed(user);
			AddPartialWin(reply, user);
			return reply;
		}

		private JObject PathElement(UserState _user, Tuple<int, string, string, string> _step)
		{
			JObject element = new JObject
			{
				["setItemId"] = _step.Item1,
				["gameId"] = _step.Item1,
				["name"] = _step.Item3,
				["type"] = _step.Item2,
				["trackingName"] = _step.Item3.Replace(" ", string.Empty),
				["powerPrizeValue"] = POWER_PRIZE_DOLLARS,
				["assetBundlePrefix"] = "path",
				["autoClaim"] = false,
				["isWinner"] = false
			};
			switch (_step.Item2)
			{
				case STEP_LOTTO_CARD:
					bool isPowerPrize = _step.Item1 == STEP_POWER_PRIZE_CARD;
					element["assetBundle"] = LibraryJson(isPowerPrize ? "LibraryLottoCardPowerPrize" : "LibraryLottoCardDaytime").ToString(Formatting.None);
					element["configData"] = new JObject { ["IsPowerPrizeCard"] = isPowerPrize, ["IsPowerPrizeBonus"] = false, ["UseBallOutlineGraphics"] = false, ["BallColorNormal"] = "FFFFFFFF" }.ToString(Formatting.None);
					element["numbersToPick"] = isPowerPrize ? POWER_PICKS : DAYTIME_PICKS;
					element["numbersToPickFrom"] = isPowerPrize ? POWER_NUMBERS : DAYTIME_NUMBERS;
					element["secondaryNumbersToPick"] = isPowerPrize ? 1 : 0;
					element["secondaryNumbersToPickFrom"] = isPowerPrize ? POWER_BALL_NUMBERS : 0;
					element["previousSecondaryPicks"] = new JArray(_user.CardPlays.Where(_p => _p.IsPowerPrize).SelectMany(_p => _p.SecondaryPicks).Distinct());
					DateTime drawDay = isPowerPrize ? PowerPrizeDrawDay(DateTime.UtcNow) : DateTime.UtcNow.Date;
					element["contestStartValue"] = 0;
					element["contestEndValue"] = (float)(drawDay.AddDays(1) - DateTime.UtcNow).TotalSeconds;
					break;
				case STEP_SCRATCH_CARD:
					bool is7of15 = _step.Item1 == STEP_SCRATCH_CARD_7_OF_15;
					element["assetBundle"] = LibraryJson(is7of15 ? "LibraryScratchCard7of15" : "LibraryScratchCard3of6").ToString(Formatting.None);
					element["configData"] = new JObject { ["Type"] = is7of15 ? 1 : 0 }.ToString(Formatting.None);
					AddScratchPrize(element, _user);
					_user.PathStepsDone.Add(_step.Item1);
					break;
				case STEP_PRIZE_WHEEL:
					element["assetBundle"] = LibraryJson("LibraryPrizeWheelPath").ToString(Formatting.None);
					_user.PathStepsDone.Add(_step.Item1);
					break;
				case STEP_POWER_BALL:
					element["configData"] = new JObject().ToString(Formatting.None);
					AddScratchPrize(element, _user);
					_user.PathStepsDone.Add(_step.Item1);
					break;
				case STEP_MESSAGE:
					element["headerCopy"] = "DAILY REWARD";
					element["messageCopy"] = "You finished today's lotto path! Collect your reward.";
					element["buttonCopy"] = "COLLECT";
					element["rewardType"] = 1;
					element["rewardQuantity"] = MESSAGE_REWARD_TOKENS;
					break;
			}
			return element;
		}

		/// <summary>
		/// Draws a scratch card's prize and pays it: tokens, or rarely a cash prize to claim.
		/// </summary>
		private void AddScratchPrize(JObject _element, UserState _user)
		{
			Random random = m_State.Random;
			if (random.Next(SCRATCH_CASH_ODDS) == 0)
			{
				string code = "CASH" + random.Next(100000, 999999);
				_element["isWinner"] = true;
				_element["prize"] = new JObject
				{
					["id"] = 2,
					["name"] = "$" + SCRATCH_CASH_DOLLARS + " Cash",
					["code"] = code,
					["description"] = "A cash prize of $" + SCRATCH_CASH_DOLLARS,
					["prizeValue"] = SCRATCH_CASH_DOLLARS,
					["dollarValue"] = SCRATCH_CASH_DOLLARS,
					["redeemUrl"] = BaseURL + "pages/claim/" + code,
					["claimInformation"] = new JObject { ["claimUrl"] = BaseURL + "pages/claim/" + code },
					["prizeType"] = new JObject { ["id"] = 2, ["name"] = "cash", ["description"] = "Cash", ["certificate"] = "Cash" }
				};
				return;
			}
			int tokens = 50 * random.Next(1, 11);
			_user.Tokens += tokens;
			_element["prize"] = new JObject
			{
				["prizeValue"] = tokens,
				["prizeType"] = new JObject { ["id"] = 1, ["name"] = "tokens", ["description"] = "Tokens", ["certificate"] = "Tokens" }
			};
		}

		private bool IsBonusScratchAllowed(UserState _user)
		{
			return (DateTime.UtcNow - _user.LastScratchCard).TotalSeconds >= SCRATCH_CARD_RESET_SECONDS;
		}

		/// <summary>
		/// The main menu's bonus scratch card, once per reset time.
		/// </summary>
		private JObject PlayBonusScratchCard(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			JObject reply = Ok20();
			if (IsBonusScratchAllowed(user))
			{
				user.LastScratchCard = DateTime.UtcNow;
				JObject element = new JObject
				{
					["setItemId"] = 0,
					["gameId"] = 0,
					["name"] = "Bonus Scratch Card",
					["type"] = STEP_SCRATCH_CARD,
					["trackingName"] = "BonusScratchCard",
					["assetBundlePrefix"] = "path",
					["assetBundle"] = LibraryJson("LibraryScratchCard3of6").ToString(Formatting.None),
					["configData"] = new JObject { ["Type"] = 0 }.ToString(Formatting.None),
					["isWinner"] = false
				};
				AddScratchPrize(element, user);
				reply["game"] = element;
			}
			reply["bonusPlayAllowed"] = IsBonusScratchAllowed(user);
			return reply;
		}

		/// <summary>
		/// Enters a lotto card's picks (distinct, in range) in its draw.
		/// </summary>
		private JObject PlayLottoCard(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			int setItemID = Number(_query, "pathGameSetItemId");
			Tuple<int, string, string, string> step = PATH_STEPS.FirstOrDefault(_s => _s.Item1 == setItemID && _s.Item2 == STEP_LOTTO_CARD);
			if (step == null)
			{
				return Error20(2, "pathGameSetItemId names no lotto card");
			}
			if (StepsDone(user).Contains(setItemID))
			{
				return Error20(3, "this card was already played today");
			}
			bool isPowerPrize = setItemID == STEP_POWER_PRIZE_CARD;
			List<int> picks = Numbers(_query, "lottoCardPicks");
			List<int> secondary = Numbers(_query, "secondaryPicks");
			if (!ArePicks(picks, isPowerPrize ? POWER_PICKS : DAYTIME_PICKS, isPowerPrize ? POWER_NUMBERS : DAYTIME_NUMBERS)
				|| !ArePicks(secondary, isPowerPrize ? 1 : 0, POWER_BALL_NUMBERS))
			{
				return Error20(4, "the picks do not fit the card");
			}
			DateTime today = DateTime.UtcNow.Date.AddDays(-PlayDaysAgo);
			DateTime drawDay = isPowerPrize ? PowerPrizeDrawDay(today) : today;
			user.CardPlays.Add(new PathCardPlay
			{
				IsPowerPrize = isPowerPrize,
				Picks = picks,
				SecondaryPicks = secondary,
				PlayDay = today,
				DrawDay = drawDay
			});
			if (DrawMatches >= 0)
			{
				m_State.Draw(drawDay, isPowerPrize ? "power" : "daytime", isPowerPrize ? POWER_NUMBERS : DAYTIME_NUMBERS, picks, Math.Min(DrawMatches, picks.Count));
			}
			user.PathStepsDone.Add(setItemID);
			JObject reply = Ok20();
			reply["contestEntered"] = true;
			reply["contestName"] = step.Item3;
			return reply;
		}

		private static bool ArePicks(List<int> _picks, int _count, int _maxNumber)
		{
			return _picks.Count == _count && _picks.Distinct().Count() == _count && _picks.All(_n => _n >= 1 && _n <= _maxNumber);
		}

		/// <summary>
		/// Claims a message step's reward, or plays the power ball game handed out today.
		/// </summary>
		private JObject PlayBonusGame(NameValueCollection _query)
		{
			UserState user = User(Text(_query, "gmt"), Text(_query, "email"));
			if (user == null)
			{
				return Error20(100, "unknown user");
			}
			int setItemID = Number(_query, "pathGameSetItemId");
			if (PATH_STEPS.Any(_s => _s.Item1 == setItemID && _s.Item2 == STEP_POWER_BALL))
			{
				return StepsDone(user).Contains(setItemID) ? Ok20() : Error20(3, "this game was not handed out today");
			}
			if (!PATH_STEPS.Any(_s => _s.Item1 == setItemID && _s.Item2 == STEP_MESSAGE))
			{
				return Error20(2, "pathGameSetItemId names no bonus game");
			}
			if (!StepsDone(user).Add(setItemID))
			{
				return Error20(3, "this reward was already collected today");
			}
			user.Tokens += MESSAGE_REWARD_TOKENS;
			return Ok20();
		}

		/// <summary>
		/// A player's cards for a draw date ("resultDate" in the client's short date form): the
		/// daily cards played that day, or the power prize cards of that day's draw; with the
		/// winning numbers once the draw day is over.
		/// </summary>
		private JObject LottoResults(NameValueCollection _query, bool _isPowerPrize)
		{
			UserState user = User(Text(_query, "gmt"), null);
			DateTime day;
			if (user == null || !TryParseDay(Text(_query, "resultDate"), out day))
			{
				return Error20(2, "unknown user or result date");
			}
			List<PathCardPlay> plays = user.CardPlays.Where(_p => _p.IsPowerPrize == _isPowerPrize && (_isPowerPrize ? _p.DrawDay : _p.PlayDay) == day).ToList();
			JObject reply = Ok20();
			if (_isPowerPrize)
			{
				// The week's draw is one card of the day and one of twilight, played or not; the
				// path's power prize card is a day card.
				reply["data"] = new JArray(
					new JObject { ["name"] = "daytimePowerPrize", ["cards"] = new JArray(ResultCard(user, day, plays, true)) },
					new JObject { ["name"] = "twilightPowerPrize", ["cards"] = new JArray(ResultCard(user, day, new List<PathCardPlay>(), true)) });
				return reply;
			}
			JObject group = new JObject
			{
				["name"] = "daytime",
				["cards"] = plays.Count == 0 ? new JArray() : new JArray(ResultCard(user, day, plays, false))
			};
			reply["data"] = new JArray(group);
			return reply;
		}

		private JObject ResultCard(UserState _user, DateTime _drawDay, List<PathCardPlay> _plays, bool _isPowerPrize)
		{
			bool isDrawn = DateTime.UtcNow.Date > _drawDay;
			List<int> winning = isDrawn ? Draw(_drawDay, _isPowerPrize) : new List<int>();
			List<int> secondaryWinning = isDrawn && _isPowerPrize ? PowerBall(_drawDay) : new List<int>();
			int reward = isDrawn ? _plays.Sum(_p => Winnings(_p).Item1) : 0;
			return new JObject
			{
				["vanityName"] = _isPowerPrize ? "POWER PRIZE" : "DAYTIME",
				["matchKey"] = _isPowerPrize ? "Pick8Power" : "Pick7",
				["numbersToPick"] = _isPowerPrize ? POWER_PICKS : DAYTIME_PICKS,
				["secondaryNumbersToPick"] = _isPowerPrize ? 1 : 0,
				["drawingDate"] = UnixMillis(_drawDay.AddDays(1)),
				["rewardValue"] = reward,
				["winningNumbers"] = new JArray(winning),
				["secondaryWinningNumbers"] = new JArray(secondaryWinning),
				["status"] = isDrawn ? "drawn" : "pending",
				["cardDate"] = UnixMillis(_plays.Count > 0 ? _plays[0].PlayDay : _drawDay),
				["entries"] = new JArray(_plays.Select(_p => new JObject
				{
					["userNumbers"] = new JArray(_p.Picks),
					["userSecondaryNumbers"] = new JArray(_p.SecondaryPicks),
					["numberOfMatches"] = isDrawn ? _p.Picks.Intersect(winning).Count() : 0
				}))
			};
		}

		private List<int> Draw(DateTime _drawDay, bool _isPowerPrize)
		{
			return _isPowerPrize ? m_State.Draw(_drawDay, "power", POWER_PICKS, POWER_NUMBERS) : m_State.Draw(_drawDay, "daytime", DAYTIME_PICKS, DAYTIME_NUMBERS);
		}

		private List<int> PowerBall(DateTime _drawDay)
		{
			return m_State.Draw(_drawDay, "powerball", 1, POWER_BALL_NUMBERS);
		}

		/// <summary>
		/// What a drawn card won (tokens, dollars) by the payout tables: a daily card by its
		/// matches; a power prize card by its matches, the power ball doubling the tokens and
		/// turning the cash table to the power prize one (all eight and the ball: the power prize).
		/// </summary>
		private Tuple<int, int> Winnings(PathCardPlay _play)
		{
			int matches = _play.Picks.Intersect(Draw(_play.DrawDay, _play.IsPowerPrize)).Count();
			if (!_play.IsPowerPrize)
			{
				return Tuple.Create(PICK_7[matches], PICK_7_CASH[matches]);
			}
			bool powerBall = _play.SecondaryPicks.Intersect(PowerBall(_play.DrawDay)).Any();
			return Tuple.Create(PICK_8_POWER[matches] * (powerBall ? 2 : 1), powerBall ? PICK_8_POWER_CASH[matches] : PICK_8_CASH[matches]);
		}

		/// <summary>
		/// The winnings of the last finished draw day with cards of this player (daily cards of
		/// yesterday and earlier, power prize cards of a past draw), paid once.
		/// </summary>
		private void AddPartialWin(JObject _reply, UserState _user)
		{
			DateTime today = DateTime.UtcNow.Date;
			List<PathCardPlay> settled = _user.CardPlays.Where(_p => _p.DrawDay < today).ToList();
			if (settled.Count == 0)
			{
				return;
			}
			DateTime lastDraw = settled.Max(_p => _p.DrawDay);
			List<PathCardPlay> plays = settled.Where(_p => _p.DrawDay == lastDraw).ToList();
			List<PathCardPlay> daily = plays.Where(_p => !_p.IsPowerPrize).ToList();
			List<PathCardPlay> power = plays.Where(_p => _p.IsPowerPrize).ToList();
			int dailyTokens = daily.Sum(_p => Winnings(_p).Item1);
			int dailyCash = daily.Sum(_p => Winnings(_p).Item2);
			int powerTokens = power.Sum(_p => Winnings(_p).Item1);
			int powerCash = power.Sum(_p => Winnings(_p).Item2);
			if (_user.PaidDraws.Add(lastDraw))
			{
				_user.Tokens += dailyTokens + powerTokens;
			}
			bool anyWin = dailyTokens + dailyCash + powerTokens + powerCash > 0;
			_reply["partialWin"] = new JObject
			{
				["partialStatus"] = anyWin ? "awarded" : "noAwards",
				["partialAwardAmount"] = dailyTokens + powerTokens,
				["partialWinCards"] = daily.Count(_p => Winnings(_p).Item1 + Winnings(_p).Item2 > 0),
				["partialWinTokens"] = dailyTokens,
				["partialWinCash"] = dailyCash,
				["powerPrizeCards"] = power.Count(_p => Winnings(_p).Item1 + Winnings(_p).Item2 > 0),
				["powerPrizeTokens"] = powerTokens,
				["powerPrizeCash"] = powerCash,
				["partialDate"] = UnixMillis(lastDraw)
			};
		}

		/// <summary>
		/// A date as DateTime.ToShortDateString wrote it on the client (invariant or this machine's
		/// culture).
		/// </summary>
		private static bool TryParseDay(string _text, out DateTime _day)
		{
			if (DateTime.TryParse(_text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _day)
				|| DateTime.TryParse(_text, out _day))
			{
				_day = _day.Date;
				return true;
			}
			return false;
		}

		#endregion

		#region Blast mode

		private const int BLAST_TICKETS = 5;
		private const int BIG_HIT_CHIPS = 1000;
		private const int BLAST_BALL_ODDS = 10;
		private const int COLLECTION_BALL_ODDS = 10;
		private const int TOKEN_BALL_ODDS = 20;
		private const int TOKEN_BALL_TOKENS = 10;
		private const int HIGH_LOW_SUITS = 4;

		private UserState LottoUser(NameValueCollection _query)
		{
			return User(Text(_query, "uuid"), Text(_query, "email"));
		}

		/// <summary>
		/// Distinct blast mode numbers in random order: a ticket, or a draw in the order drawn.
		/// </summary>
		private List<int> BlastNumbers()
		{
			return m_State.Pick(BLAST_PICKS, BLAST_BALL_TOTAL).OrderBy(_n => m_State.Random.Next()).ToList();
		}

		private static JObject TicketJson(string _id, List<int> _numbers)
		{
			return new JObject { ["ID"] = _id, ["Numbers"] = new JArray(_numbers) };
		}

		/// <summary>
		/// The player's blast mode tickets, made on first asking.
		/// </summary>
		private JObject GetTickets(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			if (user == null)
			{
				return Bad("uuid", "unknown user");
			}
			while (user.Tickets.Count < BLAST_TICKETS)
			{
				user.Tickets[m_State.NextTicketID()] = BlastNumbers();
			}
			JObject reply = Ok();
			reply["Tickets"] = new JArray(user.Tickets.Select(_t => TicketJson(_t.Key, _t.Value)));
			return reply;
		}

		/// <summary>
		/// Replaces a ticket with one of the player's own numbers (distinct, 1 to the ball total).
		/// </summary>
		private JObject CreateTicket(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			if (user == null)
			{
				return Bad("uuid", "unknown user");
			}
			List<int> numbers = Numbers(_query, "ticketNumbers");
			if (!ArePicks(numbers, BLAST_PICKS, BLAST_BALL_TOTAL))
			{
				return Bad("ticketNumbers", "Pick " + BLAST_PICKS + " different numbers from 1 to " + BLAST_BALL_TOTAL + ".");
			}
			user.Tickets.Remove(Text(_query, "oldTicketID"));
			string id = m_State.NextTicketID();
			user.Tickets[id] = numbers;
			JObject reply = Ok();
			reply["Tickets"] = new JArray(TicketJson(id, numbers));
			return reply;
		}

		/// <summary>
		/// One blast mode draw for the tickets played: the bet is the jackpot's per ticket (none on
		/// a free draw, won in the balloon game); each ticket pays its bet times the better of the any-order and in-order
		/// multipliers (three times with the tripler boost). A drawn ball may be a blast ball (the
		/// balloon game), carry the theme's next treasure, or carry tokens. The bet earns XP, which
		/// raises levels, their chips and the themes they unlock.
		/// </summary>
		private JObject PlayLottoGame(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			if (user == null)
			{
				return Bad("uuid", "unknown user");
			}
			List<string> ticketIDs = Text(_query, "ticketIDs").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			if (ticketIDs.Count == 0 || ticketIDs.Any(_id => !user.Tickets.ContainsKey(_id)))
			{
				return Bad("ticketIDs", "The tickets are not this player's.");
			}
			string themeID = Text(_query, "themeID");
			int themeIndex = ThemeIndex(themeID);
			if (themeIndex < 0 || !user.UnlockedThemes.Contains(themeID))
			{
				return Bad("themeID", "This theme is locked.");
			}
			int jackpot = Array.FindIndex(JACKPOT_BETS.Select((_bet, _n) => JackpotID(themeID, _n)).ToArray(), _id => _id == Text(_query, "jackpotID"));
			if (jackpot < 0)
			{
				return Bad("jackpotID", "Unknown jackpot.");
			}
			int bet = JACKPOT_BETS[jackpot];
			bool isFreeSpin = Flag(_query, "isFreeSpin");
			int cost = isFreeSpin ? 0 : bet * ticketIDs.Count;
			if (isFreeSpin && user.FreeSpins == 0)
			{
				return Bad("isFreeSpin", "No free draws left.");
			}
			if (user.Chips < cost)
			{
				return Bad("chips", "Not enough chips.");
			}
			if (isFreeSpin)
			{
				user.FreeSpins--;
			}

			Random random = m_State.Random;
			List<int> first = user.Tickets[ticketIDs[0]];
			List<int> winning = BlastNumbers();
			string cheat = ForceDraw ?? Text(_query, "cheatCode");
			string tutorial = Text(_query, "tutorialCode");
			if (cheat == "5-matcher")
			{
				winning = new List<int>(first);
			}
			else if (tutorial == "double-2-in-order" || tutorial == "2-out-of-order")
			{
				List<int> forced = tutorial == "2-out-of-order" ? new List<int> { first[1], first[0] } : new List<int> { first[0], first[1] };
				winning = forced.Concat(Enumerable.Range(1, BLAST_BALL_TOTAL).Except(first).OrderBy(_n => random.Next()).Take(BLAST_PICKS - 2)).ToList();
			}
			List<bool> blastBalls = winning.Select(_n => random.Next(BLAST_BALL_ODDS) == 0).ToList();
			if (tutorial == "blast-ball-spin")
			{
				blastBalls[0] = true;
			}
			if (cheat.StartsWith("blast-win-", StringComparison.Ordinal))
			{
				int letters;
				int.TryParse(cheat.Substring("blast-win-".Length), out letters);
				for (int i = 0; i < blastBalls.Count; i++)
				{
					blastBalls[i] = i < Math.Max(1, letters);
				}
			}

			HashSet<string> owned = Owned(user, themeID);
			string nextItem = Enumerable.Range(1, COLLECTION_ITEMS).Select(_i => CollectionItemID(themeID, _i)).FirstOrDefault(_item => !owned.Contains(_item));
			int collectionIndex = nextItem != null && (cheat == "collection-item-gained" || tutorial.Length == 0 && random.Next(COLLECTION_BALL_ODDS) == 0) ? random.Next(BLAST_PICKS) : -1;
			if (collectionIndex >= 0 && cheat == "collection-item-gained" && !first.Contains(winning[collectionIndex]))
			{
				int spare = winning.FindIndex(_n => first.Contains(_n));
				if (spare >= 0)
				{
					collectionIndex = spare;
				}
				else
				{
					winning[collectionIndex] = first[collectionIndex];
				}
			}
			if (collectionIndex >= 0)
			{
				owned.Add(nextItem);
			}
			// The scripted tutorial draws win no token ball (nor treasure ball above), whose tutorial would cut the main tutorial's chain of steps.
			int tokenBallIndex = tutorial != "2-out-of-order" && tutorial != "double-2-in-order" && random.Next(TOKEN_BALL_ODDS) == 0 ? random.Next(BLAST_PICKS) : -1;
			int tokenBallAmount = tokenBallIndex < 0 ? 0 : TOKEN_BALL_TOKENS * (1 + themeIndex / 3);

			JArray payouts = new JArray();
			HashSet<int> tripled = new HashSet<int>((_query.GetValues("boostTriplerTicketID") ?? new string[0]).Select(_v => { int n; return int.TryParse(_v, out n) ? n : -1; }));
			int totalPayout = 0;
			int tokensWon = 0;
			for (int t = 0; t < ticketIDs.Count; t++)
			{
				List<int> numbers = user.Tickets[ticketIDs[t]];
				List<bool> matches = numbers.Select(_n => winning.Contains(_n)).ToList();
				List<bool> inOrder = numbers.Select((_n, _i) => winning[_i] == _n).ToList();
				int payout = bet * Math.Max(PAY_ANY_ORDER[matches.Count(_m => _m)], PAY_IN_ORDER[inOrder.Count(_m => _m)]) * (tripled.Contains(t) ? 3 : 1);
				bool hasTokenBall = tokenBallIndex >= 0 && numbers.Contains(winning[tokenBallIndex]);
				totalPayout += payout;
				tokensWon += hasTokenBall ? tokenBallAmount : 0;
				user.NumbersMatched += matches.Count(_m => _m);
				payouts.Add(new JObject
				{
					["ID"] = ticketIDs[t],
					["BetPerTicket"] = bet,
					["Payout"] = payout,
					["Matches"] = new JArray(matches),
					["CallerMatches"] = new JArray(inOrder),
					["Wild"] = new JArray(numbers.Select(_n => false)),
					["CollectionIndex"] = collectionIndex >= 0 && numbers.Contains(winning[collectionIndex]) ? collectionIndex : -1,
					["TokenBallIndex"] = hasTokenBall ? tokenBallIndex : -1,
					["TokenBallPayout"] = hasTokenBall ? tokenBallAmount : 0
				});
			}

			int curtainChips = payouts.Any(_p => _p["Matches"].All(_m => (bool)_m)) ? JACKPOT_BETS[jackpot] * JACKPOT_MULTIPLIER : 0;
			user.Chips += totalPayout - cost + curtainChips;
			user.Tokens += tokensWon;
			user.TotalChipsWon += totalPayout;
			user.GamesPlayed++;
			bool isBigHit = totalPayout >= BIG_HIT_CHIPS;
			if (isBigHit)
			{
				m_State.AddWin(user, THEMES[themeIndex] + " big hit", totalPayout, jackpot == JACKPOT_BETS.Length - 1);
			}

			JObject reply = Ok();
			reply["WinningNumbers"] = new JArray(winning);
			reply["CollectionIndex"] = collectionIndex;
			reply["BlastBalls"] = new JArray(blastBalls);
			reply["Payouts"] = payouts;
			if (curtainChips > 0)
			{
				reply["curtainPrize"] = new JObject { ["isWinner"] = false, ["autoClaim"] = true, ["chipAmount"] = curtainChips, ["isError"] = false, ["uuid"] = user.Gmt };
			}
			int nextRoomLevel = Enumerable.Range(0, THEMES.Length).Select(ThemeUnlockLevel).FirstOrDefault(_l => _l > user.Level);
			if (cheat == "level-up" && nextRoomLevel > 0)
			{
				user.Level = nextRoomLevel - 1;
				user.XP = (int)RequiredXP(nextRoomLevel) - cost;
			}
			reply["Messages"] = GainXP(user, cost);
			reply["TokenBallIndex"] = tokenBallIndex;
			reply["TokenBallAmount"] = tokenBallAmount;
			reply["BigHit"] = isBigHit;
			return reply;
		}

		/// <summary>
		/// Adds XP; each level reached pays its chips and unlocks the themes of that level.
		/// </summary>
		private static JObject GainXP(UserState _user, int _xp)
		{
			JArray levels = new JArray();
			JArray chips = new JArray();
			JArray themes = new JArray();
			_user.XP += _xp;
			while (_user.Level < MAX_LEVEL && _user.XP >= RequiredXP(_user.Level + 1))
			{
				_user.Level++;
				_user.Chips += LEVEL_CHIPS * _user.Level;
				levels.Add(_user.Level);
				chips.Add(LEVEL_CHIPS * _user.Level);
				for (int i = 0; i < THEMES.Length; i++)
				{
					if (ThemeUnlockLevel(i) == _user.Level && _user.UnlockedThemes.Add(ThemeID(i)))
					{
						themes.Add(i + 1);
					}
				}
			}
			return new JObject { ["unlockedLevels"] = levels, ["unlockedLevelChipRewards"] = chips, ["unlockedThemes"] = themes };
		}

		/// <summary>
		/// The prize wheel: one free spin per reset time, and a bonus spin after each free one. The
		/// segment drawn pays its reward (the config's prizeWheelRewards).
		/// </summary>
		private JObject PlayPrizeWheel(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			if (user == null)
			{
				return Bad("uuid", "unknown user");
			}
			bool bonusSpin = Flag(_query, "bonusSpin");
			if (bonusSpin ? !user.PrizeWheelBonusSpinAllowed : (DateTime.UtcNow - user.LastPrizeWheel).TotalSeconds < PRIZE_WHEEL_RESET_SECONDS)
			{
				return Bad("prizeWheel", "The prize wheel is not ready yet.");
			}
			if (bonusSpin)
			{
				user.PrizeWheelBonusSpinAllowed = false;
			}
			else
			{
				user.LastPrizeWheel = DateTime.UtcNow;
				user.PrizeWheelBonusSpinAllowed = true;
			}
			int index = m_State.Random.Next(PRIZE_WHEEL_REWARDS.Length);
			if (PRIZE_WHEEL_REWARDS[index][0] == 1)
			{
				user.Tokens += PRIZE_WHEEL_REWARDS[index][1];
			}
			else
			{
				user.Chips += PRIZE_WHEEL_REWARDS[index][1];
			}
			JObject reply = Ok();
			reply["BonusSpinAllowed"] = user.PrizeWheelBonusSpinAllowed;
			reply["WinningIndex"] = index;
			reply["prize"] = new JObject { ["isWinner"] = false, ["autoClaim"] = false, ["isError"] = false, ["uuid"] = user.Gmt };
			return reply;
		}

		/// <summary>
		/// Double up: the card's suit (0 diamond, 1 spade, 2 heart, 3 club) against a colour pick
		/// (isDouble, 0 red / 1 black: pays twice the bet) or a suit pick (four times). A lost bet
		/// can be won back once by a video (videoOfferBet), which ends the game with it.
		/// </summary>
		private JObject PlayHighLow(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			int bet = Number(_query, "userBet");
			int videoOfferBet = Number(_query, "videoOfferBet");
			if (user == null || (bet <= 0 && videoOfferBet <= 0))
			{
				return Bad("userBet", "unknown user or no bet");
			}
			JObject reply = Ok();
			if (videoOfferBet > 0)
			{
				if (videoOfferBet != user.HighLowRescueBet)
				{
					return Bad("videoOfferBet", "No lost bet to win back.");
				}
				user.HighLowRescueBet = 0;
				user.Chips += videoOfferBet;
				reply["Payout"] = videoOfferBet;
				reply["finalPayout"] = videoOfferBet;
				reply["SuitIndex"] = 0;
				reply["videoOfferBet"] = 0;
				return reply;
			}
			int suit = m_State.Random.Next(HIGH_LOW_SUITS);
			int pick = Number(_query, "userPick");
			bool isDouble = Flag(_query, "isDouble");
			bool won = isDouble ? (suit == 0 || suit == 2 ? 0 : 1) == pick : suit == pick;
			int payout = won ? bet * (isDouble ? 2 : 4) : 0;
			user.Chips += payout - bet;
			user.HighLowRescueBet = won ? 0 : bet;
			reply["Payout"] = payout;
			reply["SuitIndex"] = suit;
			reply["videoOfferBet"] = won ? 0 : bet;
			reply["finalPayout"] = 0;
			return reply;
		}

		/// <summary>
		/// The balloon game: the free draws are hidden in the balloons at random, and the player
		/// gets those of the balloons picked (one for each BLAST letter won).
		/// </summary>
		private JObject PlayBalloons(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			List<int> choices = Numbers(_query, "choices").Distinct().ToList();
			if (user == null || choices.Count == 0 || choices.Count > BLAST_PICKS || choices.Any(_c => _c < 0 || _c >= BALLOON_FREE_DRAWS.Length))
			{
				return Bad("choices", "unknown user or picks");
			}
			List<int> balloons = BALLOON_FREE_DRAWS.OrderBy(_n => m_State.Random.Next()).ToList();
			int freeDraws = choices.Sum(_c => balloons[_c]);
			user.FreeSpins += freeDraws;
			JObject reply = Ok();
			reply["scratchPrize"] = new JObject { ["isWinner"] = false, ["autoClaim"] = true, ["freeSpins"] = freeDraws, ["chips"] = 0, ["tokens"] = 0, ["isError"] = false, ["uuid"] = user.Gmt };
			return reply;
		}

		/// <summary>
		/// A full treasure set pays its award (chips) once.
		/// </summary>
		private JObject RedeemCollection(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			string setID = Text(_query, "collectionSetID");
			int themeIndex = ThemeIndex(setID);
			if (user == null || themeIndex < 0)
			{
				return Bad("collectionSetID", "Unknown collection.");
			}
			if (Owned(user, setID).Count < COLLECTION_ITEMS || !user.RedeemedSets.Add(setID))
			{
				return Bad("collectionSetID", "This collection is not complete or was already redeemed.");
			}
			user.Chips += CollectionAward(themeIndex);
			return Ok();
		}

		/// <summary>
		/// The recent big wins (the jackpot ones with winnerType=jackpot), newest as featured.
		/// </summary>
		private JObject Winners(NameValueCollection _query)
		{
			bool jackpot = Text(_query, "winnerType") == "jackpot";
			List<WinRecord> wins = m_State.Wins.Where(_w => !jackpot || _w.IsJackpot).Take(20).ToList();
			JObject reply = Ok();
			reply["winners"] = new JArray(wins.Select(WinnerJson));
			if (wins.Count > 0)
			{
				reply["featuredWinners"] = WinnerJson(wins[0]);
			}
			return reply;
		}

		private JObject WinnerJson(WinRecord _win)
		{
			return new JObject
			{
				["name"] = _win.Name,
				["location"] = string.Empty,
				["prizeDescription"] = _win.PrizeDescription,
				["prizeValue"] = _win.PrizeValue,
				["timeWon"] = _win.Time.ToString("s", System.Globalization.CultureInfo.InvariantCulture),
				["imagePath"] = BaseURL + "images/winner.png"
			};
		}

		#endregion

		#region Gifts

		/// <summary>
		/// The gifts to this player that wait to be redeemed: those friends sent to the local
		/// Facebook player, when this player signed in with Facebook. The requests of the setting
		/// FacebookRequests are booked on first asking.
		/// </summary>
		private List<KeyValuePair<string, GiftRecord>> GiftsTo(UserState _user)
		{
			foreach (string entry in (FacebookRequests ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = entry.Split(':');
				if (!m_State.Gifts.ContainsKey(parts[0].Trim()))
				{
					m_State.Gifts[parts[0].Trim()] = new GiftRecord { From = parts.Length > 1 ? parts[1].Trim() : string.Empty };
				}
			}
			return m_State.Gifts.Where(_g => _user.FacebookID.Length > 0 && _g.Value.To == null && !_g.Value.Redeemed).ToList();
		}

		/// <summary>
		/// For each friend (by Facebook ID) whether this player has sent them a gift, and the gifts
		/// to this player that wait to be redeemed (by request ID).
		/// </summary>
		private JObject CheckGiftStatus(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			if (user == null)
			{
				return Bad("uuid", "unknown user");
			}
			JArray recipients = new JArray();
			foreach (string friendID in Text(_query, "recipientIDs").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				GiftRecord sent = m_State.Gifts.Values.FirstOrDefault(_g => _g.From == user.Gmt && _g.To == friendID);
				recipients.Add(new JObject { ["ID"] = friendID, ["GiftUsed"] = sent != null, ["Redeemed"] = sent != null && sent.Redeemed });
			}
			JObject reply = Ok();
			reply["recipients"] = recipients;
			reply["gifts"] = new JArray(GiftsTo(user).Select(_g => new JObject { ["ID"] = _g.Key, ["GiftUsed"] = true, ["Redeemed"] = false }));
			return reply;
		}

		/// <summary>
		/// Books a gift this player sent to a friend with a Facebook request (its request ID).
		/// </summary>
		private JObject SendGift(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			string requestID = Text(_query, "uniqueID");
			if (user == null || requestID.Length == 0 || m_State.Gifts.ContainsKey(requestID) || Text(_query, "giftID") != GIFT_ID)
			{
				return Bad("recipientID", "The friend or the gift is unknown.");
			}
			m_State.Gifts[requestID] = new GiftRecord { From = user.Gmt, To = Text(_query, "recipientID") };
			return Ok();
		}

		/// <summary>
		/// Redeems a gift sent to this player: its chips, once; a gift already redeemed, or unknown,
		/// is refused.
		/// </summary>
		private JObject RedeemGift(NameValueCollection _query)
		{
			UserState user = LottoUser(_query);
			GiftRecord gift = user == null ? null : GiftsTo(user).Where(_g => _g.Key == Text(_query, "uniqueID")).Select(_g => _g.Value).FirstOrDefault();
			if (gift == null || Text(_query, "giftID") != GIFT_ID)
			{
				return null;
			}
			gift.Redeemed = true;
			user.Chips += GIFT_CHIPS;
			return Ok();
		}

		#endregion

		#region Game rules

		private const int BLAST_BALL_TOTAL = 40;
		private const int BLAST_PICKS = 5;
		private const int COLLECTION_ITEMS = 5;
		private const int MAX_LEVEL = 30;
		private const int LEVEL_CHIPS = 1000;
		private const string GIFT_ID = "1";
		private const int GIFT_CHIPS = 500;
		private static readonly int[] JACKPOT_BETS = { 100, 500, 1000 };
		/// <summary>
		/// A jackpot is its bet times this; five matched numbers win it behind the curtain.
		/// </summary>
		private const int JACKPOT_MULTIPLIER = 1000;
		/// <summary>
		/// Bet multipliers by numbers matched in any position, and in their own position.
		/// </summary>
		private static readonly int[] PAY_ANY_ORDER = { 0, 0, 1, 5, 25, 100 };
		private static readonly int[] PAY_IN_ORDER = { 0, 1, 2, 10, 100, 1000 };
		/// <summary>
		/// The free draws the balloons hold; the balloon game lets a player pick one balloon for
		/// each BLAST letter (blast ball) won.
		/// </summary>
		/// <summary>
		/// The prize wheel's segments in order: (reward type: 0 chips / 1 tokens, quantity).
		/// </summary>
		private static readonly int[][] PRIZE_WHEEL_REWARDS = { new[] { 0, 500 }, new[] { 1, 10 }, new[] { 0, 1000 }, new[] { 0, 250 }, new[] { 1, 25 }, new[] { 0, 2000 }, new[] { 0, 750 }, new[] { 1, 50 } };
		private static readonly int[] BALLOON_FREE_DRAWS = { 1, 1, 1, 2, 2, 3, 5 };
		private const int AUTH_TICKET_MINUTES = 60;
		private const int PRIZE_WHEEL_RESET_SECONDS = 4 * 60 * 60;
		private const int SCRATCH_CARD_RESET_SECONDS = 4 * 60 * 60;
		private static readonly string[] THEMES = { "Beach", "Casino", "Egypt", "Farm", "Medieval", "RedBaron", "RobinHood", "Sherlock", "Wonderland" };

		/// <summary>
		/// The token tiers of the player's DRAVAVAN level (tokens needed, name).
		/// </summary>
		private static IEnumerable<Tuple<long, string>> DravavanLevels()
		{
			yield return Tuple.Create(0L, "Bronze");
			yield return Tuple.Create(5000L, "Silver");
			yield return Tuple.Create(25000L, "Gold");
			yield return Tuple.Create(100000L, "Platinum");
		}

		/// <summary>
		/// Payouts by numbers matched (index): tokens, and dollars for the top matches.
		/// </summary>
		private static JObject LottoModeRules()
		{
			return new JObject
			{
				["partialWinPayouts"] = new JArray
				{
					new JObject { ["Pick7"] = new JArray(PICK_7), ["Pick7Cash"] = new JArray(PICK_7_CASH) },
					new JObject { ["Pick8"] = new JArray(PICK_8), ["Pick8Cash"] = new JArray(PICK_8_CASH) },
					new JObject { ["Pick8Power"] = new JArray(PICK_8_POWER), ["Pick8PowerCash"] = new JArray(PICK_8_POWER_CASH) }
				}
			};
		}

		private static string ThemeID(int _index)
		{
			return (_index + 1).ToString();
		}

		/// <summary>
		/// The index of a theme ID, -1 when it names none.
		/// </summary>
		private static int ThemeIndex(string _themeID)
		{
			int number;
			return int.TryParse(_themeID, out number) && number >= 1 && number <= THEMES.Length ? number - 1 : -1;
		}

		private static int ThemeUnlockLevel(int _index)
		{
			return 1 + _index * 3;
		}

		private static int CollectionAward(int _index)
		{
			return 5000 * (1 + _index);
		}

		private static string CollectionItemID(string _themeID, int _item)
		{
			return _themeID + "-" + _item;
		}

		private static string JackpotID(string _themeID, int _index)
		{
			return _themeID + "-" + (_index + 1);
		}

		/// <summary>
		/// The XP a level needs: 500 more for each level than for the one before.
		/// </summary>
		private static long RequiredXP(int _level)
		{
			return 250L * (_level - 1) * _level;
		}

		private static JObject BlastModeRules()
		{
			JArray themes = new JArray();
			for (int i = 0; i < THEMES.Length; i++)
			{
				string theme = THEMES[i];
				string id = ThemeID(i);
				themes.Add(new JObject
				{
					["id"] = id,
					["name"] = theme,
					["tokenMultiplier"] = 1 + i / 3,
					["unlockLevel"] = ThemeUnlockLevel(i),
					["collectionSet"] = new JObject
					{
						["id"] = id,
						["items"] = new JArray(Enumerable.Range(1, COLLECTION_ITEMS).Select(_j => new JObject { ["id"] = CollectionItemID(id, _j), ["name"] = theme + "Treasure" + _j, ["displayName"] = theme + " Treasure " + _j })),
						["awardAmount"] = CollectionAward(i)
					},
					["jackpots"] = new JArray(JACKPOT_BETS.Select((_bet, _n) => new JObject { ["id"] = JackpotID(id, _n), ["amount"] = _bet * JACKPOT_MULTIPLIER, ["bet"] = _bet })),
					["bundleId"] = "LibraryTheme" + theme,
					["scdBackgroundId"] = "Theme" + theme + "Background",
					["scdUiId"] = "Theme" + theme + "UI",
					["scdCollectionsId"] = "Theme" + theme + "Collections",
					["hostModelId"] = "Theme" + theme + "Host",
					["themeCardId"] = "Theme" + theme + "ThemeCard",
					["audioMusicId"] = "Theme" + theme + "GameMusic",
					["bonusMusicId"] = "Theme" + theme + "BonusMusic",
					["carouselBaseColor"] = "3366CC",
					["carouselShadowColor"] = "1A3366",
					["carouselStarBurstColor"] = "FFFF99",
					["collectionsThemeTitleColor"] = "FFFFFF",
					["collectionsCircleColor"] = "336699",
					["collectionsBgColor"] = "102040",
					["balloonColors"] = "FF3333,3366FF,33CC33,FFCC00"
				});
			}

			JArray levels = new JArray();
			for (int level = 1; level <= MAX_LEVEL; level++)
			{
				levels.Add(new JObject
				{
					["id"] = level.ToString(),
					["name"] = "Level " + level,
					["requiredXp"] = RequiredXP(level),
					["rewards"] = new JArray { new JObject { ["rewardType"] = 0, ["quantity"] = LEVEL_CHIPS * level } }
				});
			}

			return new JObject
			{
				["BallTotal"] = BLAST_BALL_TOTAL,
				["themes"] = themes,
				["levels"] = levels,
				["paytableOdd"] = new JObject { ["anyOrder"] = new JArray(PAY_ANY_ORDER), ["inOrder"] = new JArray(PAY_IN_ORDER) },
				["balloonGameRules"] = new JArray(Enumerable.Range(0, BLAST_PICKS + 1).Select(_letters => new JObject { ["pics"] = _letters, ["rewards"] = new JArray(BALLOON_FREE_DRAWS) })),
				["incentivePacks"] = new JArray
				{
					IncentivePack("video", "Watch a video", "group_store", true, IncentivePack("video_tapjoy", "Tapjoy video", "tapjoy_direct", false), IncentivePack("video_fyber", "Fyber video", "fyber", false)),
					IncentivePack("offers", "Free offers", "tapjoy", false),
					IncentivePack("dravavan", "Connect to DRAVAVAN", "token_exchange", false),
					IncentivePack("facebook", "Connect to Facebook", "facebook", false),
					IncentivePack("wheel", "Prize wheel", "prize_wheel", false),
					IncentivePack("highlow", "Double-up rescue", "group_highlow", false, IncentivePack("highlow-video", "Video", "tapjoy_direct", false))
				},
				["prizeWheelRewards"] = new JArray(PRIZE_WHEEL_REWARDS.Select(_r => new JObject { ["rewardType"] = _r[0], ["quantity"] = _r[1] })),
				["facebookGifts"] = new JArray(new JObject { ["id"] = GIFT_ID, ["opengraphId"] = "0", ["giftType"] = 0, ["quantity"] = GIFT_CHIPS })
			};
		}

		private static JObject IncentivePack(string _id, string _name, string _type, bool _isBestDeal, params JObject[] _children)
		{
			return new JObject { ["id"] = _id, ["name"] = _name, ["incentiveType"] = _type, ["children"] = new JArray(_children), ["bestDeal"] = _isBestDeal, ["hidden"] = false };
		}

		#endregion

		#region Bundles

		/// <summary>
		/// A bundle file named "&lt;LibraryKey&gt;_&lt;PackageKey&gt;_&lt;platform&gt;_&lt;version&gt;.unity3d":
		/// the zip of Bundles/&lt;LibraryKey&gt;/. Null when no folder matches.
		/// </summary>
		private byte[] BundleFile(string _fileName)
		{
			string library = BundleLibraries().Where(_l => _fileName.StartsWith(_l + "_", StringComparison.OrdinalIgnoreCase)).OrderByDescending(_l => _l.Length).FirstOrDefault();
			return library == null ? null : Bundle(library);
		}

		private IEnumerable<string> BundleLibraries()
		{
			if (!Directory.Exists(BundlesFolder))
			{
				return Enumerable.Empty<string>();
			}
			return Directory.GetDirectories(BundlesFolder).Select(Path.GetFileName).OrderBy(_d => _d, StringComparer.Ordinal);
		}

		/// <summary>
		/// The zip of a bundle folder, built once: entries in name order with a fixed date, so its
		/// bytes (and MD5) stay the same for the same files.
		/// </summary>
		private byte[] Bundle(string _library)
		{
			lock (m_BundleFiles)
			{
				byte[] zip;
				if (m_BundleFiles.TryGetValue(_library, out zip))
				{
					return zip;
				}
				using (MemoryStream stream = new MemoryStream())
				{
					using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
					{
						foreach (string file in BundleAssetFiles(_library))
						{
							ZipArchiveEntry entry = archive.CreateEntry(Path.GetFileName(file));
							entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
							using (Stream entryStream = entry.Open())
							{
								byte[] bytes = File.ReadAllBytes(file);
								entryStream.Write(bytes, 0, bytes.Length);
							}
						}
					}
					zip = stream.ToArray();
				}
				m_BundleFiles[_library] = zip;
				return zip;
			}
		}

		private IEnumerable<string> BundleAssetFiles(string _library)
		{
			return Directory.GetFiles(Path.Combine(BundlesFolder, _library)).OrderBy(_f => _f, StringComparer.Ordinal);
		}

		/// <summary>
		/// The libraries of the bundle folders, for the config's "AggLibVO".
		/// </summary>
		private JObject AggregateLibraries()
		{
			return new JObject { ["Libraries"] = new JArray(BundleLibraries().Select(LibraryJson)) };
		}

		/// <summary>
		/// The LibraryVO of a bundle folder: one EXTERNAL package "PackageCommon" whose bundle is the
		/// folder's zip and whose assets are its files (key: the file name, less ".json" for a
		/// prefab file).
		/// </summary>
		private JObject LibraryJson(string _library)
		{
			byte[] zip = Bundle(_library);
			JObject assets = new JObject();
			foreach (string file in BundleAssetFiles(_library))
			{
				string name = Path.GetFileName(file);
				string key = name.EndsWith(".prefab.json", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - ".json".Length) : name;
				assets[key] = new JObject { ["Key"] = key, ["RelativePath"] = name };
			}
			JObject package = new JObject
			{
				["PackageLookupID"] = _library + "_PackageCommon",
				["Key"] = "PackageCommon",
				["Type"] = 2,
				["AssetBundle"] = new JObject { ["BytesTotal"] = zip.Length, ["MD5"] = Md5Hex(zip), ["Version"] = 1 },
				["Assets"] = assets
			};
			return new JObject { ["Key"] = _library, ["Packages"] = new JObject { ["PackageCommon"] = package } };
		}

		private static string Md5Hex(byte[] _bytes)
		{
			using (MD5 md5 = MD5.Create())
			{
				return string.Concat(md5.ComputeHash(_bytes).Select(_b => _b.ToString("x2")));
			}
		}

		#endregion

		#region Query helpers

		private static string Text(NameValueCollection _query, string _name)
		{
			return _query[_name] ?? string.Empty;
		}

		private static int Number(NameValueCollection _query, string _name, int _default = 0)
		{
			int value;
			return int.TryParse(_query[_name], out value) ? value : _default;
		}

		private static bool Flag(NameValueCollection _query, string _name)
		{
			string value = _query[_name];
			return value != null && (value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1");
		}

		private static List<int> Numbers(NameValueCollection _query, string _name)
		{
			List<int> numbers = new List<int>();
			foreach (string part in Text(_query, _name).Split(new[] { ',', '-', '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int number;
				if (int.TryParse(part.Trim(), out number))
				{
					numbers.Add(number);
				}
			}
			return numbers;
		}

		private static long UnixMillis(DateTime _utc)
		{
			return _utc == DateTime.MinValue ? 0 : (long)(_utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		}

		private static JObject Ok20()
		{
			return new JObject { ["errorCode"] = 0, ["errorDescription"] = string.Empty };
		}

		private static JObject Error20(int _code, string _description)
		{
			return new JObject { ["errorCode"] = _code, ["errorDescription"] = _description };
		}

		private static JObject Ok()
		{
			return new JObject { ["status"] = "ok" };
		}

		private static JObject Bad(string _name, string _message)
		{
			return new JObject { ["status"] = "bad", ["errors"] = new JArray { new JObject { ["name"] = _name, ["message"] = _message } } };
		}

		#endregion
	}
}
