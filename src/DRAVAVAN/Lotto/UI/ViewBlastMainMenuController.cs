/*
 * Runs the blast-mode main menu. After the prefab loads it adapts the layout to the screen shape
 * and sets the gift and winner badges. After play-in it runs startup checks in sequence: daily
 * rewards, each unseen segment reward, the tutorial and recent winners. Button handlers stay
 * detached until those checks finish or the tutorial path attaches them. Each modal-opening button
 * detaches every handler first, and the modal's play-out handler reattaches them and refreshes the
 * matching badge.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Content;
using Altetia.Data;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Facebook;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// @class 		ViewBlastMainMenuController
	/// 
	/// @brief		This is the main menu controller of the blast mode.
	/// 			Mainly handles navigation to all other areas from here.
	/// </summary>
	public class ViewBlastMainMenuController : BaseLottoTK2DController
	{	
		#region Constructor
		/// <summary>
		/// Stores the callback invoked once the startup check sequence completes.
		/// </summary>
		public ViewBlastMainMenuController(Action _onInitializedCallback) : base("TK2D VIEW", "ViewBlastMainMenu_KProc.prefab", "LibraryCommonAssets", "LibraryViewBlastMainMenuAssets")
		{
			m_OnInitializedCallback = _onInitializedCallback;
		}
		#endregion
		
		#region Controller Hooks
		protected override void PreloadContentHook(SequentialCommand _contentRequiredAssetsCommand, LibraryHandle _libraryHandle) 
		{
			// Inserted at index 0 so the loader shows before the other asset-loading commands run;
			// PlayIn hides it.
			_contentRequiredAssetsCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();

			base.PlayIn();
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			// m_Content must be assigned here, because nearly every later method dereferences it
			// without a null check.
			m_Content = GetContent<ViewBlastMainMenuContent>();
			
			// The ratio is short side over long side, whatever the orientation. At 1920x1080 it is
			// 0.5625, so the layout is left alone. At 2048x1536 it is 0.75, which passes 0.6, so
			// content is scaled to 0.7, the top anchor moves down 0.25 and the anchors become the
			// visible bounds.
			float _screenWidth = Screen.width;
			float _screenHeight = Screen.height;
			float _anchorRatio = (_screenWidth/_screenHeight);
			if(_anchorRatio > 1f)
			{
				_anchorRatio = (_screenHeight/_screenWidth);
			}
			if(_anchorRatio > 0.6f)
			{
				m_Content.Content.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				m_Content.AnchorOnlyTop.localPosition += new Vector3(0f, -0.25f, 0f);
				m_Content.ScrollableContainer.VisibleMinBounds = m_Content.AnchorOnlyBottom;
				m_Content.ScrollableContainer.VisibleMaxBounds = m_Content.AnchorOnlyTop;
			}
			// Runs in every case, so the container measures content after any rescale above.
			m_Content.ScrollableContainer.RemeasureContentSize();
			m_Content.ScrollableContainer.ResetContentPosition();
			
			// Only the button object is hidden; AddListeners still subscribes its handler.
			if(!AppContent.Instance.AppData.Config.IsBlastModeMoreGamesEnabled)
			{
				m_Content.MoreGamesBtn.gameObject.SetActive(false);
			}
			
			m_Content.BlastGameLbl.gameObject.SetActive(false);
			
			UpdateGiftsState();
			UpdateWinnerButtonNotification();
		}
		
		protected override void InitAfterPlayInComplete()
		{
			AppContent.Instance.ShowDisclaimerBarTK2D();
			// Both subscriptions are undone in DisposeSelf.
			AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataOnPropertyChanged;
			AppContent.Instance.OnUserChanged += HandleUserChanged;

			AppContent.Instance.NonWinningCashImage = AssetManager.Instance.GetManagedAsset<Texture2D>("NonWinningIWECashImage.png");

			// Commands are appended in run order: daily rewards, segment rewards, tutorial, recent
			// winners.
			m_StartUpChecks = new SequentialCommand();
			m_StartUpChecks.AppendCommand(new CheckDailyRewardsBlastModeCommand());

			// A null or empty list adds no segment commands, and only segments not yet seen add
			// one. For example, three redeemed segments with one seen add two commands.
			if(AppContent.Instance.UserData.RedeemedSegments != null && AppContent.Instance.UserData.RedeemedSegments.Count > 0)
			{
				Debug.Log("Show Segmentation Reward " + AppContent.Instance.UserData.RedeemedSegments.Count);
				for (int _i = 0; _i < AppContent.Instance.UserData.RedeemedSegments.Count; _i++)
				{
					if(!AppContent.Instance.UserData.RedeemedSegments[_i].HasBeenSeen)
					{
						m_StartUpChecks.AppendCommand(new CheckSegmentationCommand(AppContent.Instance.UserData.RedeemedSegments[_i]));
					}
				}
			}

			// HandleShowTutorial disposes the sequence itself and attaches listeners without
			// calling m_OnInitializedCallback.
			m_StartUpChecks.AppendCommand(new CheckMainTutorialCommand(HandleShowTutorial));
			m_StartUpChecks.AppendCommand(new CheckRecentWinnersCommand(this));
			// Subscribed before Execute so a sequence that finishes at once still reaches the
			// handler.
			m_StartUpChecks.OnComplete += HandleStartUpChecksComplete;
			m_StartUpChecks.Execute();
		}

		/// <summary>
		/// Releases the finished sequence, fires the initialization callback if one was given, then
		/// finally enables the buttons.
		/// </summary>
		private void HandleStartUpChecksComplete(object _sender, EventArgs _e)
		{
			m_StartUpChecks.Dispose();
			m_StartUpChecks = null;
			
			if(m_OnInitializedCallback != null)
			{
				m_OnInitializedCallback();
			}

			AppContent.Instance.QueueAdNetworkHeartbeat(1);

			AddListeners();
		}

		/// <summary>
		/// The tutorial is anchored on the blast game button.
		/// </summary>
		private void HandleShowTutorial()
		{
			m_StartUpChecks.Dispose();
			m_StartUpChecks = null;

			AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial01", null, m_Content.BlastGameBtn);
			
			AddListeners();
		}
		#endregion

		#region Listeners
		/// <summary>
		/// Subscribes to the new user's bindings and refreshes the gift badge for that user.
		/// </summary>
		private void HandleUserChanged(object _sender, EventArgs _e)
		{
			AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleUserDataOnPropertyChanged;
			UpdateGiftsState();
		}

		/// <summary>
		/// Only IsFacebookConnected changes act; every other property is ignored.
		/// </summary>
		private void HandleUserDataOnPropertyChanged(object _sender, BindingEventArgs _e)
		{
			switch(_e.PropertyName)
			{
				case "IsFacebookConnected":
					Debug.Log("MainView::HandleUserDataOnPropertyChanged IsFacebookConnected: " + AppContent.Instance.UserData.IsFacebookConnected);
					UpdateGiftsState();
					break;
				default:
					break;
			}
		}		
		
		//bring up carousel
		private void HandleBlastGameBtnOnClick(object sender, InteractionEventArgs e)
		{
			// The loop keeps the last unlocked index. With unlock flags [true, true, false, true,
			// false] the result is 3; with none unlocked it stays 0.
			int _themeStartIndex = 0;
			
			for (int i = 0; i < AppContent.Instance.UserData.ThemeInstances.Count; i++)
			{	
				if (AppContent.Instance.UserData.ThemeInstances[i].IsUnlocked == true)
				{
					_themeStartIndex = i;
				}
			}
			
			if (_themeStartIndex >= AppContent.Instance.UserData.ThemeInstances.Count)
			{
				_themeStartIndex = AppContent.Instance.UserData.ThemeInstances.Count - 1;
			}
			else if (_themeStartIndex < 0)
			{
				_themeStartIndex = 0;
			}
			
			LottoCarouselViewDataVO _viewData = new LottoCarouselViewDataVO();
			_viewData.StartIndex = _themeStartIndex;

			var _trackingParms = new Dictionary<string, object>();
			// The index is sent as a string.
			_trackingParms.Add("ThemeStartIndex", _viewData.StartIndex + "");
			AppContent.Instance.TrackingManager.TrackEvent("ShowingCarousel", _trackingParms, TrackingConstants.SDK_LOTTO_SET);

			// Unlike the modal buttons, this one leaves listeners attached while the carousel
			// opens.
			AppContent.Instance.ContentManager.Show<ViewLottoCarouselController>(new ViewLottoCarouselController(_viewData));
		}

		//jackpot winners btn
		private void HandleJackpotBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.TrackingManager.TrackEvent("MainMenu_RecentWinners", null, TrackingConstants.SDK_LOTTO_SET);
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			
			// All buttons are detached so nothing else fires while the modal is up;
			// HandleOnControllerPlayOut reattaches them.
			RemoveListeners();
			m_WinnersModalController = AppContent.Instance.ContentManager.Show<WinnersModalController>(new WinnersModalController(WinnersDataVO));
			m_WinnersModalController.OnPlayOutComplete += HandleOnControllerPlayOut;
		}

		//prize wheel btn
		private void HandlePrizeWheelBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.TrackingManager.TrackEvent("MainMenu_BonusSpin", null, TrackingConstants.SDK_LOTTO_SET);
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			
			RemoveListeners();
			m_PrizeWheelMinigameController = AppContent.Instance.ContentManager.Show<PrizeWheelMinigameController>(new PrizeWheelMinigameController());
			m_PrizeWheelMinigameController.OnPlayOutComplete += HandleOnControllerPlayOut;
		}

		private void HandleGiftsBtnOnPressed(object sender, InteractionEventArgs e)
		{
			AppContent.Instance.TrackingManager.TrackEvent("MainMenu_Inbox", null, TrackingConstants.SDK_LOTTO_SET);
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			RemoveListeners();
			m_FriendsModalController = AppContent.Instance.ContentManager.Show<FriendsModalController>(new FriendsModalController());
			m_FriendsModalController.OnPlayOutComplete += HandleOnControllerPlayOut;
		}

		private void HandleFreeChipsBtnOnPressed(object sender, InteractionEventArgs e)
		{
			RemoveListeners();

			AppContent.Instance.TrackingManager.TrackEvent("MainMenu_GetFreeChips", null, TrackingConstants.SDK_LOTTO_SET);
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			AppContent.Instance.AudioManager.Play("LBCHIP1.wav");

			StoreModalDataVO _storeModalData = new StoreModalDataVO();
			// Opens the store directly on its chips page.
			_storeModalData.TargetPage = StoreModalDataVO.StorePage.CHIPS;

			m_StoreModalController = AppContent.Instance.ContentManager.Show<StoreModalController>(new StoreModalController(_storeModalData));
			m_StoreModalController.OnPlayOutComplete += HandleOnControllerPlayOut;
		}

		private void HandleMoreGamesBtnOnPressed(object sender, InteractionEventArgs e)
		{
			// Leaves listeners attached and opens no controller.
			AppContent.Instance.PlacementManager.CallPlacement("main_menu_mg");
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Recomputes the winners badge from WinnersDataVO. It returns early if the view is
		/// disposed or the label, badge or audio manager references are gone.
		/// </summary>
		public void UpdateWinnerButtonNotification()
		{
			// Handle destroyed reference
			if (m_Content.JackpotNotificationLbl == null ||
			    m_Content.JackpotNotifications == null ||
			    AppContent.Instance.AudioManager == null ||
			    IsDisposed)
				return;
			
			// When the data or either list is null, WinnerCount is not recomputed and its previous
			// value drives the badge. Otherwise new entries in both lists are summed: 2 new recent
			// winners and 1 new jackpot winner show "3".
			if (WinnersDataVO != null && WinnersDataVO.recentWinners != null && WinnersDataVO.jackpotWinners != null)
			{
				WinnerCount = 0;
				
				foreach (WinnerDataVO _winnerVO in WinnersDataVO.recentWinners)
				{
					if (_winnerVO.isNew) WinnerCount++;
				}
				foreach (WinnerDataVO _jpWinnerVO in WinnersDataVO.jackpotWinners)
				{
					if (_jpWinnerVO.isNew) WinnerCount++;
				}
			}
			
			if (WinnerCount > 0)
			{
				m_Content.JackpotNotificationLbl.text = WinnerCount.ToString();
				m_Content.JackpotNotifications.SetActive(true);
				
				// The alert sound plays on every call while the count is above zero.
				AppContent.Instance.AudioManager.Play("LBALERT1.wav");
			}
			else
			{
				m_Content.JackpotNotifications.SetActive(false);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// With R read requests and GiftTotal G, the first value is R - G and the second is R - (R
		/// - G), which equals G. For example, R = 5 and G = 2 give 3, then 2, so the badge shows 2.
		/// When Facebook is not connected the badge is simply hidden.
		/// </summary>
		private void UpdateGiftsState()
		{
			if(AppContent.Instance.UserData.IsFacebookConnected)
			{
				int _readRequestCount = FacebookManager.Instance.PlayerUser.ReadRequests.ReadRequests.Count - AppContent.Instance.UserData.GiftTotal;
				int _readRequestsCount = FacebookManager.Instance.PlayerUser.ReadRequests.ReadRequests.Count - _readRequestCount;
				
				m_Content.GiftsNotificationLbl.text = _readRequestsCount.ToString();
				m_Content.GiftsNotifications.SetActive(_readRequestsCount > 0);
			}
			else
			{
				m_Content.GiftsNotifications.SetActive(false);
			}
		}
		
		/// <summary>
		/// Each call adds one more subscription per button, so calls must alternate with
		/// RemoveListeners or a button will run its handler twice.
		/// </summary>
		private void AddListeners()
		{
			m_Content.BlastGameBtn.OnPressed += HandleBlastGameBtnOnClick;
			m_Content.JackpotBtn.OnPressed += HandleJackpotBtnOnPressed;
			m_Content.PrizeWheelBtn.OnPressed += HandlePrizeWheelBtnOnPressed;
			m_Content.GiftsBtn.OnPressed += HandleGiftsBtnOnPressed;
			m_Content.BackBtn.OnPressed += HandleBackBtnOnPressed;
			m_Content.FreeChipsBtn.OnPressed += HandleFreeChipsBtnOnPressed;
			m_Content.MoreGamesBtn.OnPressed += HandleMoreGamesBtnOnPressed;
		}
		
		/// <summary>
		/// Also called from DisposeSelf, which may run when the handlers are not attached.
		/// </summary>
		private void RemoveListeners()
		{
			m_Content.BlastGameBtn.OnPressed -= HandleBlastGameBtnOnClick;
			m_Content.JackpotBtn.OnPressed -= HandleJackpotBtnOnPressed;
			m_Content.PrizeWheelBtn.OnPressed -= HandlePrizeWheelBtnOnPressed;
			m_Content.GiftsBtn.OnPressed -= HandleGiftsBtnOnPressed;
			m_Content.BackBtn.OnPressed -= HandleBackBtnOnPressed;
			m_Content.FreeChipsBtn.OnPressed -= HandleFreeChipsBtnOnPressed;
			m_Content.MoreGamesBtn.OnPressed -= HandleMoreGamesBtnOnPressed;
		}
		#endregion

		#region Play Out
		/// <summary>
		/// Hides the disclaimer bar shown in InitAfterPlayInComplete.
		/// </summary>
		protected override void PlayOut()
		{
			AppContent.Instance.HideDisclaimerBarTK2D();
			
			base.PlayOut();
		}
		#endregion
		
		#region Back Button
		/// <summary>
		/// Leaves the TK2D menu by switching the app to UGUI mode.
		/// </summary>
		private void HandleBackBtnOnPressed(object sender, InteractionEventArgs e)
		{
			AppContent.Instance.SwitchToUGUIMode();
		}
		#endregion
		
		#region Disposal
		protected override void DisposeSelf()
		{
			AppContent.Instance.UserData.Bindings.OnPropertyChanged -= HandleUserDataOnPropertyChanged;
			AppContent.Instance.OnUserChanged -= HandleUserChanged;
			
			RemoveListeners();
			
			base.DisposeSelf();
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The sender is always one of the modal controllers subscribed above. Only the winners and
		/// friends modals refresh a badge; the prize wheel and store modals just restore listeners.
		/// </summary>
		private void HandleOnControllerPlayOut(object _sender, EventArgs _e)
		{
			((AbstractContentController)_sender).OnPlayOutComplete -= HandleOnControllerPlayOut;

			if(_sender == m_WinnersModalController)
			{
				UpdateWinnerButtonNotification();
			}
			else if(_sender == m_FriendsModalController)
			{
				UpdateGiftsState();
			}
			
			AddListeners();
		}
		#endregion

		#region Public Fields
		/// <summary>
		/// Public so other code can set it; it is reused when UpdateWinnerButtonNotification cannot
		/// recompute it.
		/// </summary>
		public int WinnerCount;
		public DateTime RecentWinnerTimeStamp;
		/// <summary>
		/// Passed to the winners modal and read when counting new winners.
		/// </summary>
		public WinnersDataVO WinnersDataVO;
		#endregion
		
		#region Private Properties
		private ViewBlastMainMenuContent m_Content;
		/// <summary>
		/// These modal references exist so HandleOnControllerPlayOut can tell which modal closed.
		/// </summary>
		private PrizeWheelMinigameController m_PrizeWheelMinigameController;
		private WinnersModalController m_WinnersModalController;
		private FriendsModalController m_FriendsModalController;
		private StoreModalController m_StoreModalController;

		/// <summary>
		/// Live only while the startup checks run; it is set to null once they finish or the
		/// tutorial path takes over.
		/// </summary>
		private SequentialCommand m_StartUpChecks;
		private Action m_OnInitializedCallback;
		#endregion
	}
}
