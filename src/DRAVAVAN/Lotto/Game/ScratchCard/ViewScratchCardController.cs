/*
 * Runs a scratch-card game screen. The static ShowGame reads the card's config JSON and builds the
 * concrete controller for the card type. PreloadContentHook registers the card's asset-bundle
 * library and queues a sprite-atlas lookup. InitAfterPrefabLoadComplete collects the content,
 * canvas and transition manager. PlayIn plays the intro, and InitAfterPlayInComplete wires input,
 * tracks the start and shows help on a first visit. Scratch events map the pointer into the
 * scratch area and paint through a ScratchAreaControl that InitScratch creates. Reward-modal
 * buttons raise OnComplete and wait for a path progress update, which shows and hides the progress
 * bar before ClearSelf.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.DelayedExecution;
using Altetia.UGUI.AssetManagement;
using Altetia.UGUI.Controls;
using Altetia.Util;
using DRAVAVAN.Lotto;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Game.ScratchCard
{
	/// <summary>
	/// View scratch card controller.
	/// </summary>
	public abstract class ViewScratchCardController : BaseLottoUGUIController
	{
		#region Constants
		
		/// <summary>
		/// Asset keys that ApplyTheme passes to InitScratch: the foreground texture is the
		/// scratchable cover, and the background texture is shown beneath it.
		/// </summary>
		private const string SCRATCH_AREA_FOREGROUND_KEY = "foreground.png";
		private const string SCRATCH_AREA_BACKGROUND_KEY = "background.png";
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Set once in the constructor; its LottoPathData supplies the config JSON, bundle data,
		/// prize and winner state read throughout the class.
		/// </summary>
		protected ViewScratchCardInitData m_DataVO;
		
		protected ScratchCardConfigVO m_ConfigVO;
		
		/// <summary>
		/// Created in PreloadContentHook; ApplyTheme reads its UILookup and BGLookup, so ApplyTheme
		/// must run after that preload command has finished.
		/// </summary>
		private LoadScratchCardSpriteAtlasLookupCommand m_SpriteLookupCommand;

		/// <summary>
		/// Pools that GetFillerVO draws from; a removing draw shrinks the pool, so on one card each
		/// removed entry is used at most once.
		/// </summary>
		protected List<int> m_FakeTokens;
		protected List<int> m_FakeCash;
		protected List<int> m_FakeNumbers;

		/// <summary>
		/// Null until InitScratch runs; HandleOnScratchUpdate calls it without a check, so scratch
		/// events must not arrive before InitScratch.
		/// </summary>
		protected ScratchAreaControl m_ScratchAreaControl;
		protected Canvas m_Canvas;

		/// <summary>
		/// Last scratch point, in the local space of the scratch area's rect. HandleOnScratchUpdate
		/// writes it, and subclasses can read it.
		/// </summary>
		protected Vector2 m_ScratchPosition;
		
		#endregion
		
		#region Members

		private ViewScratchCardContent m_Content;
		private ViewScratchCardTransitionManager m_TransitionManager;
		
		private bool m_IsSweeps;
		protected bool m_IsRevealed;
		
		/// <summary>
		/// Handle of the delayed second modal. HandleScratchCardRewardClaim replaces it on every
		/// claim click.
		/// </summary>
		private UpdateHandle m_DelayedNewModal;
		
		#endregion
		
		#region Delegates and Events
		
		/// <summary>
		/// Raised with this controller as sender from the continue and okay buttons of the reward
		/// modal; DisposeSelf drops all subscribers.
		/// </summary>
		public event System.EventHandler OnComplete;
		
		#endregion
		
		#region Constructors
		
		public ViewScratchCardController(ViewScratchCardInitData _data, string _prefab, params string[] contentRequiredLibraries) : base("UGUI VIEW", _prefab, contentRequiredLibraries)
		{
			m_DataVO = _data;

			// Sweeps mode is chosen only by whether a contest banner image is present.
			m_IsSweeps = m_DataVO.LottoPathData.ContestBannerImage != null;
			
			m_ConfigVO = new ScratchCardConfigVO();
			// Config is parsed here as well as in ShowGame, so both read the same ConfigData
			// string.
			m_ConfigVO.Serialization.DeserializeFromJSONString(m_DataVO.LottoPathData.ConfigData);

			// Eighteen token values: 50, then 150 through 950 in steps of 50.
			m_FakeTokens = new List<int>();
			m_FakeTokens.Add(50);
			m_FakeTokens.Add(150);
			m_FakeTokens.Add(200);
			m_FakeTokens.Add(250);
			m_FakeTokens.Add(300);
			m_FakeTokens.Add(350);
			m_FakeTokens.Add(400);
			m_FakeTokens.Add(450);
			m_FakeTokens.Add(500);
			m_FakeTokens.Add(550);
			m_FakeTokens.Add(600);
			m_FakeTokens.Add(650);
			m_FakeTokens.Add(700);
			m_FakeTokens.Add(750);
			m_FakeTokens.Add(800);
			m_FakeTokens.Add(850);
			m_FakeTokens.Add(900);
			m_FakeTokens.Add(950);
			
			m_FakeCash = new List<int>();
			
			string[] fakeCashValues = AppContent.Instance.AppData.Config.LottoPathScratchCardFakeCashValues.Split(',');
			int i = 0;
			int count = fakeCashValues.Length;
			for(i = 0; i < count; i++)
			{
				// int.Parse throws on any entry that is not an integer, such as a blank from a
				// trailing comma. For "5,10" the pool becomes 5,5,10,10.
				int val = int.Parse(fakeCashValues[i]);

				// add as two
				m_FakeCash.Add(val);
				m_FakeCash.Add(val);
			}

			m_FakeNumbers = new List<int>();

			// Filler numbers 0 to 99; GetFillerVO removes each one it uses, so filler numbers on
			// one card are distinct.
			for(i = 0; i < 100; i++)
			{
				m_FakeNumbers.Add(i);
			}
		}
		
		#endregion
		
		#region Static
		
		/// <summary>
		/// Builds the library from JSON and sets its bundle URL to host + prefix + "/" + platform +
		/// "/". The URL is set even when the key is already registered, but the library is added
		/// only once. The returned object is the freshly parsed one.
		/// </summary>
		public static Altetia.AssetManagement.LibraryVO PrepAssetBundleLibVO(LottoPathElementDataVO dataVO)
		{
			Altetia.AssetManagement.LibraryVO _library = new Altetia.AssetManagement.LibraryVO();
			_library.Serialization.DeserializeFromJSONString(dataVO.AssetBundleData);
			AssetManager.Instance.SetLibraryAssetBundlesURL(_library.Key, AppContent.Instance.AppData.Config.ExternalBundleHostURL + dataVO.AssetBundlePrefix + "/" + AssetManager.Instance.CurrentAssetPlatform + "/");

			if(!AssetManager.Instance.HasLibraryVO(_library.Key))
			{
				AssetManager.Instance.AddLibraryVO(_library);
			}

			return _library;
		}

		/// <summary>
		/// Shows the game according to incoming data.
		/// </summary>
		/// <returns>The game.</returns>
		/// <param name="_data">Data.</param>
		public static ViewScratchCardController ShowGame(ViewScratchCardInitData _data)
		{
			// Parsed here only to choose the subclass. Any type other than the two cases falls
			// through to the throw.
			ScratchCardConfigVO _configVO = new ScratchCardConfigVO();
			_configVO.Serialization.DeserializeFromJSONString(_data.LottoPathData.ConfigData);

			switch(_configVO.Type)
			{
				case ScratchCardConfigVO.ScratchCardType.MATCH_3_OF_6:
				{
					return AppContent.Instance.ContentManager.Show<ViewScratchCardController>(new ViewScratchCard3of6Controller(_data));
				}
				
				case ScratchCardConfigVO.ScratchCardType.MATCH_7_OF_15:
				{
					return AppContent.Instance.ContentManager.Show<ViewScratchCardController>(new ViewScratchCard7of15Controller(_data));
				}
			}

			throw new System.NotImplementedException();
		}
		
		#endregion

		#region Abstract

		/// <summary>
		/// Subclasses supply the tutorial flag key checked after the intro and the help content
		/// that ShowHelp displays.
		/// </summary>
		protected abstract string GetTutorialFlag();
		protected abstract GenericErrorDataVO GetHelpDataVO();

		#endregion
		
		#region Methods
		
		#region BaseLottoUGUIController Overrides
		
		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			Altetia.AssetManagement.LibraryVO _library = PrepAssetBundleLibVO(m_DataVO.LottoPathData);
			
			// Must include in Library Manifest, as well as append a command to get sprite data
			_libraryHandle.AddLibraries(_library);
			// Appended to the preload sequence, so the atlas lookups are filled in as part of
			// loading this view's content.
			m_SpriteLookupCommand = new LoadScratchCardSpriteAtlasLookupCommand(_library);
			_preloadContentCommand.AppendCommand(m_SpriteLookupCommand);
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			// The content exists only after the prefab has loaded, so these lookups cannot move
			// into the constructor.
			m_Content = GetContent<ViewScratchCardContent>();
			m_Canvas = m_Content.GetComponent<Canvas>();
			m_TransitionManager = new ViewScratchCardTransitionManager(m_Content);
		}
		
		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			
			// The intro tween starts after a 0.5 s delay; PlayInComplete is called when it
			// finishes.
			m_TransitionManager.StartIntro().SetDelay(0.5f).OnComplete(PlayInComplete);
		}
		
		protected override void InitAfterPlayInComplete()
		{
			base.InitAfterPlayInComplete();
			
			// Listeners are attached only after the intro, so buttons and scratching do nothing
			// while it plays.
			AddListeners();

			string _template = "LP_ScratchCard_TRACKING_NAME_start";

			// For a tracking name "Gold", the event becomes "LP_ScratchCard_Gold_start".
			_template = _template.Replace("TRACKING_NAME", m_DataVO.LottoPathData.TrackingName);

			// Tracking
			AppContent.Instance.TrackingManager.TrackEvent(
				_template, 
				null,
				TrackingConstants.SDK_LOTTO_SET
				);

			// Show help at first-time user
			if(!AppContent.Instance.TutorialManager.IsFlagPassed(GetTutorialFlag()))
			{
				// The flag is saved before help is shown, so the help opens automatically only
				// once per flag.
				AppContent.Instance.TutorialManager.SaveFlag(GetTutorialFlag(), true);
				ShowHelp();
			}
		}
		
		protected override void DisposeSelf()
		{
			// Removing a handler that was never added is a no-op in C#, so disposing before the
			// intro ends is harmless here.
			RemoveListeners();
			
			OnComplete = null;
			
			if(m_ScratchAreaControl != null)
			{
				m_ScratchAreaControl.Dispose();
				m_ScratchAreaControl = null;
			}
			
			base.DisposeSelf();
		}
		
		#endregion
		
		#region Listeners
		
		protected virtual void AddListeners()
		{
			// Reveal All fires once: its handler unsubscribes on the first click.
			m_Content.RevealAllBtn.OnClick += HandleRevealAllOnClick;
			
			m_Content.RulesBtn.OnClick += HandleRulesBtnOnClick;
			m_Content.FactsBtn.OnClick += HandleFactsBtnOnClick;
			m_Content.HelpBtn.OnClick += HandleHelpBtnOnClick;

			m_Content.ScratchSurface.OnScratchUpdate += HandleOnScratchUpdate;
		}
		
		protected virtual void RemoveListeners()
		{
			m_Content.RevealAllBtn.OnClick -= HandleRevealAllOnClick;
			
			m_Content.RulesBtn.OnClick -= HandleRulesBtnOnClick;
			m_Content.FactsBtn.OnClick -= HandleFactsBtnOnClick;
			m_Content.HelpBtn.OnClick -= HandleHelpBtnOnClick;

			m_Content.ScratchSurface.OnScratchUpdate -= HandleOnScratchUpdate;
		}

		#region Button

		protected virtual void HandleOnScratchUpdate(object sender, System.EventArgs e)
		{
			// Maps the mouse position through the canvas camera into the scratch area rect's local
			// coordinates, measured from the rect's pivot.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Content.ScratchArea.rectTransform, Input.mousePosition, m_Canvas.worldCamera, out m_ScratchPosition);
			m_ScratchAreaControl.Scratch(m_ScratchPosition);
		}

		protected virtual void HandleRulesBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav", -1);
			
			// The URL is the rules base plus the day or night path, chosen by the path manager's
			// IsDaytime at click time.
			string _rulesPage = AppContent.Instance.AppData.Config.RulesBaseURL +
				(AppContent.Instance.LottoPathManager.IsDaytime ? AppContent.Instance.AppData.Config.RulesPathScratchCardDay : AppContent.Instance.AppData.Config.RulesPathScratchCardNight);

			AppContent.Instance.ShowPrime31Webview(_rulesPage, true);
		}
		
		protected virtual void HandleFactsBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav", -1);
			
			string _factsPage = AppContent.Instance.AppData.Config.FactsBaseURL +
				(AppContent.Instance.LottoPathManager.IsDaytime ? AppContent.Instance.AppData.Config.FactsPathScratchCardDay : AppContent.Instance.AppData.Config.FactsPathScratchCardNight);

			AppContent.Instance.ShowPrime31Webview(_factsPage, true);
		}
		
		protected virtual void HandleHelpBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			ShowHelp();
		}
		
		private void HandleRevealAllOnClick(object sender, UGUIInteractionEventArgs e)
		{
			// RevealScratchableSurface removes this handler again; a second removal does nothing.
			m_Content.RevealAllBtn.OnClick -= HandleRevealAllOnClick;

			RevealAll();
		}

		#endregion

		private void ShowHelp()
		{
			AppContent.Instance.ShowGenericError(GetHelpDataVO());
		}

		#endregion
		
		#region Event Handlers

		/// <summary>
		/// The surface fade sits at time 0 of a sequence that starts after 0.2 s. Subclasses can
		/// override this to add their own tweens to the returned sequence.
		/// </summary>
		protected virtual Sequence RevealAll()
		{
			Sequence _all = DOTween.Sequence();
			_all.Insert(0, RevealScratchableSurface());
			_all.SetDelay(0.2f);

			return _all;
		}

		protected void InitScratch(string scratchAreaTextureKey, string scratchAreaScratchedTextureKey)
		{
			// One foreground texture goes both onto the material and into ScratchAreaControl,
			// together with the brush and the area rect it paints into.
			Texture2D _scratchForeground = AssetManager.Instance.CreateUnmanagedAsset<Texture2D>(scratchAreaTextureKey);
			m_Content.ScratchArea.material.mainTexture = _scratchForeground;

			// Background
			Texture2D _scratchScratchedTexture = AssetManager.Instance.CreateUnmanagedAsset<Texture2D>(scratchAreaScratchedTextureKey);
			m_Content.ScratchBackground.texture = _scratchScratchedTexture;
	                     
			// Set up scratch areas
			m_ScratchAreaControl = new ScratchAreaControl
				(m_Content.ScratchArea.material, m_Content.BrushTexture, _scratchForeground,
				 m_Content.ScratchArea.rectTransform.rect);
		}

		protected Tweener RevealScratchableSurface()
		{
			// Unsubscribes here too, so Reveal All cannot fire after any reveal path has run.
			m_Content.RevealAllBtn.OnClick -= HandleRevealAllOnClick;
			
			m_IsRevealed = true;
			
			// Tweens the material's "_Alpha" to 0 over 1 s, fading the cover out. The tweener is
			// returned so callers can sequence it.
			return m_Content.ScratchArea.material.DOFloat(0f, "_Alpha", 1f);
		}
		
		/// <summary>
		/// Picks one of three modals: a winner already auto-claimed, a winner who must claim
		/// manually, or a non-winner with a token prize from IWEPrizeVO.
		/// </summary>
		protected void ShowRewardModal()
		{
			RewardErrorDataVO _rewardVO = RewardErrorDataVO.Create();

			if(m_DataVO.LottoPathData.IsWinner)
			{
				if(m_DataVO.LottoPathData.WasAutoClaimed)
				{
					// Has already been claimed, but show reward
					Dictionary<string, string> _replacements = new Dictionary<string, string>();
					// "N0" uses the current culture with group separators and no decimals, so 1500
					// becomes "1,500" in en-US.
					_replacements.Add("cv_cash", m_DataVO.LottoPathData.Prize.DollarValue.ToString("N0"));
					string _message = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_REWARD_ERROR_CASH_AUTOCLAIM_MESSAGE"), _replacements);
					
					// The message is already localized text here, so it is passed with false,
					// while the locale keys elsewhere are passed with true.
					_rewardVO
						.AddHeader("CP_REWARD_ERROR_CASH_HEADER", true)
							.AddMessage(_message, false)
							.AddButton("CP_REWARD_ERROR_BUTTON_CONTINUE", HandleScratchCardRewardContinue, true)
							.AddReward(m_DataVO.LottoPathData.Prize.DollarValue, RewardTypeConstants.REWARD_TYPE_CASH);
				}
				else
				{
					// Needs manual claiming
					_rewardVO
						.AddHeader("CP_REWARD_ERROR_CASH_HEADER", true)
							.AddMessage("CP_REWARD_ERROR_CASH_MESSAGE", true)
							.AddSubMessage("CP_REWARD_ERROR_CASH_SUBMESSAGE", true)
							.AddButton("CP_REWARD_ERROR_BUTTON_CLAIM", HandleScratchCardRewardClaim, true)
							.AddReward(m_DataVO.LottoPathData.Prize.DollarValue, RewardTypeConstants.REWARD_TYPE_CASH);
				}
			}
			else
			{
				// SC ticket 
				_rewardVO
					.AddHeader("CP_REWARD_ERROR_TOKENS_HEADER", true)
						.AddMessage("CP_REWARD_ERROR_TOKENS_MESSAGE", true)
						.AddSubMessage("CP_REWARD_ERROR_TOKENS_SUBMESSAGE", true)
						.AddButton("CP_REWARD_ERROR_BUTTON_OKAY", HandleScratchCardRewardComplete, true)
						.AddReward(m_DataVO.LottoPathData.IWEPrizeVO.PrizeValue, 1);
			}
			
			// Each variant's button leads to the claim, continue or complete handler below.
			AppContent.Instance.ShowRewardError(_rewardVO);
		}
		
		/// <summary>
		/// Opens the claim URL, then after 1 s shows a cash modal whose Claim button calls this
		/// method again. Each claim therefore schedules a further modal, until the player chooses
		/// Continue.
		/// </summary>
		private void HandleScratchCardRewardClaim()
		{
			// Claim
			AppContent.Instance.ShowPrime31Webview(m_DataVO.LottoPathData.Prize.ClaimInformation.ClaimURL, true);
			
			// Show reward
			m_DelayedNewModal = UpdateHandle.Create("ScratchCardsDelayedNewModal");
			// The callback reads m_DataVO when it runs, one second later.
			m_DelayedNewModal.CallLaterSeconds(1f, () =>
			                                   {
				RewardErrorDataVO _rewardVO = RewardErrorDataVO.Create();
				
				_rewardVO
					.AddHeader("CP_REWARD_ERROR_CASH_HEADER", true)
						.AddMessage("CP_REWARD_ERROR_TOKENS_MESSAGE", true)
						.AddButton("CP_REWARD_ERROR_BUTTON_CLAIM", HandleScratchCardRewardClaim, true)
						.AddButton("CP_REWARD_ERROR_BUTTON_CONTINUE", HandleScratchCardRewardContinue, true)
						.AddReward(m_DataVO.LottoPathData.Prize.DollarValue, RewardTypeConstants.REWARD_TYPE_CASH);
				
				AppContent.Instance.ShowRewardError(_rewardVO);
			});
		}

		private void HandleScratchCardRewardContinue()
		{
			// Only the continue path sends the win-cash tracking event; the token path in
			// HandleScratchCardRewardComplete does not.
			AppContent.Instance.TrackingManager.TrackEvent(
				"CatchAll_WinCash", 
				null, 
				TrackingConstants.SDK_LOTTO_SET
				);

			// Subscribes before raising OnComplete, so the next path progress update shows and
			// then hides the progress bar, and the view clears itself.
			AppContent.Instance.LottoPathManager.OnPathProgressUpdated += HandlePathProgressUpdated;

			OnComplete.Dispatch(this);
		}

		private void HandleScratchCardRewardComplete()
		{
			AppContent.Instance.LottoPathManager.OnPathProgressUpdated += HandlePathProgressUpdated;
			
			OnComplete.Dispatch(this);
		}

		public void HandlePathProgressUpdated(object sender, System.EventArgs e)
		{
			// Unsubscribes first, so each subscription handles exactly one update.
			AppContent.Instance.LottoPathManager.OnPathProgressUpdated -= HandlePathProgressUpdated;

			AppContent.Instance.ProgressBarHUDController.ShowProgressBar(HandleProgressBarShowComplete);
		}

		#endregion

		#region Fake Data
		
		/// <summary>
		/// Gets a fake data value object, but with the value that had won.
		/// </summary>
		/// <returns>The winner V.</returns>
		/// <param name="number">Number.</param>
		/// <param name="winningAmount">Winning amount.</param>
		protected ScratchCardNumberVO GetWinnerVO(int number, int winningAmount)
		{
			// PrizeType 2 means cash and 1 means tokens, the same codes GetFillerVO uses. The type
			// follows the path data's winner state rather than the amount.
			ScratchCardNumberVO _numberVO = new ScratchCardNumberVO()
			{
				Number = number,
				PrizeValue = winningAmount,
				IsWinner = true,
				PrizeType = m_DataVO.LottoPathData.IsWinner ? 2 : 1,
			};
			
			return _numberVO;
		}

		/// <summary>
		/// Gets a random fake data.
		/// </summary>
		/// <returns>The filler V.</returns>
		protected ScratchCardNumberVO GetFillerVO(bool removeRandom)
		{
			ScratchCardNumberVO _numberVO = new ScratchCardNumberVO();
			
			_numberVO.Number = m_FakeNumbers.RemoveAtRandom();

			// Set match to empty
			_numberVO.Match = new ScratchCardNumberVO();

			// Random.value lies in [0,1], so roughly half of the fillers are cash and half are
			// tokens.
			if(Random.value < 0.5f)
			{
				// Cash
				_numberVO.PrizeType = 2;

				// With removeRandom, cash amounts can appear at most twice each, because the pool
				// holds every value twice; token amounts appear at most once.
				if(removeRandom)
				{
					_numberVO.PrizeValue = m_FakeCash.RemoveAtRandom();
				}
				else
				{
					_numberVO.PrizeValue = m_FakeCash.GetAtRandom();
				}
			}
			else
			{
				// Tokens
				_numberVO.PrizeType = 1;

				if(removeRandom)
				{
					_numberVO.PrizeValue = m_FakeTokens.RemoveAtRandom();
				}
				else
				{
					_numberVO.PrizeValue = m_FakeTokens.GetAtRandom();
				}
			}

			return _numberVO;
		}

		#endregion

		#region Multiply Logic

		/// <summary>
		/// Splits a prize into parts that sum to winningAmount. It returns one part when the amount
		/// is at most toNearest. It returns matchCount equal parts when the quotient is whole, as
		/// with 300 over 3, which gives 100,100,100. Otherwise it repeats a rounded-down part.
		/// </summary>
		protected IEnumerable<int> DivideTokens(int winningAmount, int matchCount, float toNearest)
		{
			List<int> _vals = new List<int>();

			float _original = (float)winningAmount / matchCount;

			// Prevent dividing by 0
			if(winningAmount < toNearest || Mathf.Approximately(winningAmount, toNearest))
			{
				_vals.Add(winningAmount);
			}
			else if(Mathf.Approximately(_original, Mathf.Floor(_original)))
			{
				for(int i = 0; i < matchCount; i++)
				{
					_vals.Add(Mathf.RoundToInt(_original));
				}
			}
			else
			{
				// Equal division not possible, make best attempt
				int _customAmount = Mathf.RoundToInt(Mathf.Floor(_original / toNearest) * toNearest);

				// Never split into empty parts
				if(_customAmount <= 0)
				{
					// Example: 10 over 3 to the nearest 5 rounds down to 0, so the part becomes 5
					// and the result is 5,5.
					_customAmount = Mathf.Max(1, Mathf.RoundToInt(toNearest));
				}

				do
				{
					winningAmount -= _customAmount;
					_vals.Add(_customAmount);
				}
				while(winningAmount - _customAmount > _customAmount);
				
				// The remainder left after the loop becomes the final, largest-or-equal part.
				_vals.Add(winningAmount);
			}

			return _vals;
		}

		#endregion
		
		private void HandleProgressBarShowComplete()
		{
			// Once the bar has shown, it is hidden, and ClearSelf runs when hiding completes.
			AppContent.Instance.ProgressBarHUDController.HideProgressBar(ClearSelf);
		}
		
		/// <summary>
		/// Needs both the preload lookups and the loaded content. It is the only caller of
		/// InitScratch in this class, so ScratchAreaControl exists only after it runs.
		/// </summary>
		protected virtual void ApplyTheme()
		{
			// A missing sprite name gives null, which makes the swap helpers hide the image.
			Sprite _uiSprite = SafeSpriteByName("logo", m_SpriteLookupCommand.UILookup);
			SwapSpriteLogo(_uiSprite, m_Content.BackgroundLogo);
			
			_uiSprite = SafeSpriteByName("background", m_SpriteLookupCommand.BGLookup);
			SwapSprite(_uiSprite, m_Content.Background);

			m_Content.TitleLabelMaterial.SetColor("_FaceColor", m_ConfigVO.TitleTextColor);
			m_Content.PrizeNumberLabelMaterial.SetColor("_FaceColor", m_ConfigVO.PrizeNumberTextColor);
			m_Content.PrizeNumberMatchLabelMaterial.SetColor("_FaceColor", m_ConfigVO.PrizeMatchTextColor);
			m_Content.PrizeValueLabelMaterialCash.SetColor("_FaceColor", m_ConfigVO.PrizeValueTextColorCash);
			m_Content.PrizeValueLabelMaterialTokens.SetColor("_FaceColor", m_ConfigVO.PrizeValueTextColorTokens);
			m_Content.PrizeTypeLabelMaterial.SetColor("_FaceColor", m_ConfigVO.PrizeTypeTextColor);
			
			m_Content.ScratchAreaFill.color = m_ConfigVO.ScratchContainerFillColor;
			m_Content.ScratchAreaStroke.color = m_ConfigVO.ScratchContainerBorderColor;
			
			// The matched-number highlight reuses the prize match text color.
			m_Content.MatchedColor = m_ConfigVO.PrizeMatchTextColor;

			InitScratch(SCRATCH_AREA_FOREGROUND_KEY, SCRATCH_AREA_BACKGROUND_KEY);
		}
		
		/// <summary>
		/// Returns null instead of asking the lookup for a name it lacks.
		/// </summary>
		private Sprite SafeSpriteByName(string _name, SpriteAtlasLookup _lookup)
		{
			if(_lookup.HasSpriteByName(_name))
			{
				return _lookup.GetSpriteByName(_name);
			}
			
			return null;
		}
		
		private void SwapSprite(Sprite swappedSprite, UnityEngine.UI.Image image)
		{
			if(swappedSprite != null)
			{
				image.sprite = swappedSprite;
				image.enabled = true;
			}
			else
			{
				image.sprite = null;
				image.enabled = false;
			}	
		}
		
		private void SwapSpriteLogo(Sprite swappedSprite, UnityEngine.UI.Image image)
		{
			if(swappedSprite != null)
			{
				RectTransform _imageRect = image.rectTransform;
				RectTransform _parentRect = _imageRect.parent.parent as RectTransform;

				// Sizes against a 1440-wide grandparent. At width 720 the ratio is 0.5, so a
				// 400x200 native sprite with asset multiplier 2 becomes 400/2*0.5 = 100 by 50.
				float _ratio = _parentRect.rect.width / 1440;
				
				image.sprite = swappedSprite;
				image.SetNativeSize();
				image.rectTransform.sizeDelta = new Vector2(image.rectTransform.sizeDelta.x / AssetManager.Instance.CurrentAssetMode.AssetMultiplier * _ratio, image.rectTransform.sizeDelta.y / AssetManager.Instance.CurrentAssetMode.AssetMultiplier * _ratio);
				
				image.enabled = true;
			}
			else
			{
				image.sprite = null;
				image.enabled = false;
			}	
		}
		
		#endregion
	}
}
