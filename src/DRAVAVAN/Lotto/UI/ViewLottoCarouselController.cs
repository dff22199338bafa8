/*
 * Shows the user's themes in a sideways-sliding carousel that recycles a fixed ring of cards
 * around a moving data index. Setup after the prefab loads fixes the slide width, the indices and
 * the card data, and input is wired only after play-in. Arrows and swipes call UpdateData. It
 * shifts the indices and tweens the card holder one screen width; when the tween completes, the
 * holder snaps back and the cards are re-laid and reloaded. Two flags gate movement:
 * m_IsTransitioning during the tween, and m_PreventMovement until the active card's theme has
 * loaded.
 */
using UnityEngine;
using Altetia.TK2D;
using Altetia.Util;
using Altetia.Command;
using Altetia.AssetManagement;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Command;
using DG.Tweening;
using Altetia.TK2D.Interaction;

namespace DRAVAVAN.Lotto.UI
{
	public class ViewLottoCarouselController : BaseLottoTK2DController 
	{
		/// <summary>
		/// Data indices point into m_ThemeInstances. Card indices point into the content's Cards
		/// array, which is treated as a ring.
		/// </summary>
		private List<ThemeInstanceVO> m_ThemeInstances = null;
		private int m_ActiveDataIndex = 0;
		private int m_RightDataIndex = 0;
		private int m_LeftDataIndex = 0;

		private int m_ActiveCardIndex = 0;
		private int m_RightCardIndex = 0;
		private int m_LeftCardIndex = 0;

		private tk2dSpriteCollectionData m_ActiveSCD = null;
		private float m_WorldScreenWidth = 0;
		/// <summary>
		/// True from UpdateData until the holder tween completes. While set, it blocks new slides
		/// and new swipe starts.
		/// </summary>
		private bool m_IsTransitioning = false;
		/// <summary>
		/// False until the first active-theme load completes. It is passed to the background
		/// setters so they can tell the first load from later ones.
		/// </summary>
		private bool m_IsFirstTransitionComplete = false;
		private Vector2 m_DownScreenPosition = Vector2.zero;
		private LottoCarouselViewDataVO m_DataVO = null;
		private bool m_IsGoingToMainMenu = false;
		/// <summary>
		/// Set by SetCardData and cleared when the active card's theme finishes loading.
		/// </summary>
		private bool m_PreventMovement = false;
		private ViewLottoCarouselContent m_Content = null;
		private LottoCarouselThemeLoaderLookup m_ThemeLoaderLookup = null;

		public ViewLottoCarouselController(LottoCarouselViewDataVO _data) : 
			base("TK2D VIEW", "ViewLottoCarousel_KProc.prefab", "LibraryLottoCarouselViewAssets", "LibraryCommonAssets", "LibraryAudioExternalCommon")
		{
			m_DataVO = _data;
		}

		protected override void DisposeSelf()
		{
			if(m_Content != null)
			{
				for(int i = 0, length = m_Content.Cards.Length; i < length; i++)
				{
					m_Content.Cards[i].OnThemeLoadComplete -= HandleOnActiveCardThemeLoadComplete;
				}

				// The unlock handler is only ever attached to the active card, so it is removed
				// from that card alone.
				m_Content.Cards[m_ActiveCardIndex].OnUnlockStatusChanged -= HandleOnActiveCardUnlockStatusChanged;
				m_Content.BackBtn.OnPressed -= HandleBackBtnOnPressed;
				m_Content.LeftArrow.OnPressed -= HandleLeftArrowOnPressed;
				m_Content.RightArrow.OnPressed -= HandleRightArrowOnPressed;
				m_Content.SwipeInteractionArea.OnDown -= HandleSwipeInteractionAreaOnDown;
				m_Content.SwipeInteractionArea.OnUp -= HandleSwipeInteractionAreaOnUp;
				m_Content.SwipeInteractionArea.OnUpOutside -= HandleSwipeInteractionAreaOnUp;
				m_Content = null;
			}
			base.DisposeSelf();
		}

		protected override void PreloadContentHook(SequentialCommand _contentRequiredAssetsCommand, LibraryHandle _libraryHandle)
		{
			// Inserted at position 0 so the loader appears before the other required-asset
			// commands run; PlayIn hides it.
			_contentRequiredAssetsCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			m_Content = GetContent<ViewLottoCarouselContent>();

			// Create theme loader handle lookup
			m_ThemeLoaderLookup = new LottoCarouselThemeLoaderLookup();

			// Calculate the screen width so we know how far the cards need to move
			// for each slide.
			m_WorldScreenWidth = m_Content.MaxScreenWidth.position.x - m_Content.MinScreenWidth.position.x;

			// Get the user's themes.
			m_ThemeInstances = AppContent.Instance.UserData.ThemeInstances;
			// StartIndex comes from the view data given to the constructor and has to fall inside
			// the theme list.
			m_ActiveDataIndex = m_DataVO.StartIndex;

			// Based on the active card, set the rest of the data index
			m_RightDataIndex = ClampDataIndex(m_ActiveDataIndex + 1);
			m_LeftDataIndex = ClampDataIndex(m_ActiveDataIndex - 1);

			// Now, setup the card indicies
			m_ActiveCardIndex = 0;
			// With three cards, active card 0 gives right card 1 and left card 2.
			m_RightCardIndex = ClampCardIndex(m_ActiveCardIndex + 1);
			m_LeftCardIndex = ClampCardIndex(m_ActiveCardIndex - 1);

			m_Content.PaginationIndicator.BuildDots(m_ThemeInstances.Count);
			m_Content.PaginationIndicator.SetActiveIndex(m_ActiveDataIndex);

			//apply correct depth.
			Vector3 pos = m_Content.BackBtn.transform.position;
			pos.z = AppContent.Instance.HUDViewSpecificButtonZDepth;
			m_Content.BackBtn.transform.position = pos;

			// These hide and show the back button on HUD-wide messages. PlayOut unsubscribes both.
			Subscriber.Instance.Subscribe("disable_all_hud_interactions", HandleHideBackBtn);
			Subscriber.Instance.Subscribe("enable_all_hud_interactions", HandleShowBackBtn);

			AppContent.Instance.TrackingManager.TrackEvent("Carousel_Open", null, TrackingConstants.SDK_LOTTO_SET);

			for(int i = 0, length = m_Content.Cards.Length; i < length; i++)
			{
				// Every card is subscribed because any card can become the active one; the handler
				// filters by data.
				m_Content.Cards[i].OnThemeLoadComplete += HandleOnActiveCardThemeLoadComplete;
			}
			SetArrowStates();
			// Set the initial card positions
			// This will ensure the cards can animate in from the showing side
			SetCardPositions();
			// Runs after the load handlers are attached so the active card's completion is not
			// missed.
			SetCardData();
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();
			// Moves the host to this view's depth; PlayOut restores it.
			AppContent.Instance.HostController.SetHostPosAndDepth(0, m_Content.transform.position.z);

			// Set the banner to the correct depth.
			AppContent.Instance.DisclaimerController.SetDepth(m_Content.transform.position);

			base.PlayIn();
		}

		protected override void InitAfterPlayInComplete()
		{

			AppContent.Instance.PlacementManager.CallPlacement("lobby_load");
			AppContent.Instance.QueueAdNetworkHeartbeat();

			// Anchors the tutorial to the active card's first jackpot button, so that card needs
			// at least one.
			AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial02", null, m_Content.Cards[m_ActiveCardIndex].JackpotButtons[0]);

			// Handlers are attached only now, so input does nothing during the play-in animation.
			m_Content.LeftArrow.OnPressed += HandleLeftArrowOnPressed;
			m_Content.RightArrow.OnPressed += HandleRightArrowOnPressed;
			m_Content.BackBtn.OnPressed += HandleBackBtnOnPressed;
			// The up handlers are added per press in HandleSwipeInteractionAreaOnDown.
			m_Content.SwipeInteractionArea.OnDown += HandleSwipeInteractionAreaOnDown;
		}

		protected override void PlayOut()
		{
			AppContent.Instance.HostController.RestoreHostPosAndDepth();
			if(m_IsGoingToMainMenu)
			{
				AppContent.Instance.HostController.ActiveTheme = null;
			}

			Subscriber.Instance.Unsubscribe("disable_all_hud_interactions", HandleHideBackBtn);
			Subscriber.Instance.Unsubscribe("enable_all_hud_interactions", HandleShowBackBtn);

			base.PlayOut();
		}

		private void HandleHideBackBtn()
		{
			m_Content.BackBtn.gameObject.SetActive(false);
		}

		private void HandleShowBackBtn()
		{
			m_Content.BackBtn.gameObject.SetActive(true);
		}

		private void HandleSwipeInteractionAreaOnDown(object _sender, InteractionEventArgs _args)
		{
			if(m_IsTransitioning)
			{
				return;
			}
			// Lets the interaction cast continue so buttons under the swipe area still get the
			// press.
			InteractionManager.Instance.ContinueCast();
			m_DownScreenPosition = m_Content.SwipeInteractionArea.MouseScreenPosition;

			// Now we are waiting for that swipe
			m_Content.SwipeInteractionArea.OnUp += HandleSwipeInteractionAreaOnUp;
			m_Content.SwipeInteractionArea.OnUpOutside += HandleSwipeInteractionAreaOnUp;
		}

		private void HandleSwipeInteractionAreaOnUp(object _sender, InteractionEventArgs _args)
		{
			// Remove interaction
			if(m_Content != null && m_Content.SwipeInteractionArea != null && !IsDisposed)
			{
				// Removing both up handlers gives exactly one up response per down. The guard
				// skips all work once the view is disposed or its content is gone.
				m_Content.SwipeInteractionArea.OnUp -= HandleSwipeInteractionAreaOnUp;
				m_Content.SwipeInteractionArea.OnUpOutside -= HandleSwipeInteractionAreaOnUp;
			}
			else
			{
				return;
			}

			// Don't move if a transition is already happening
			if(m_IsTransitioning)
			{
				return;
			}

			Vector2 mp = m_Content.SwipeInteractionArea.MouseScreenPosition;
			Vector2 diff = mp - m_DownScreenPosition;
			// A swipe counts only if the pointer moved at least a tenth of the screen width in any
			// direction, for example 108 pixels on a 1080-wide screen.
			if(diff.magnitude >= Screen.width * 0.1f)
			{
				// A negative x means the pointer moved left, which brings the next theme in from
				// the right.
				if(diff.x < 0)
				{
					// travelling left DOES NOT wraparound
					if(m_ActiveDataIndex + 1 < m_ThemeInstances.Count)
					{
						if(m_PreventMovement)
						{
							return;
						}
						AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
						UpdateData(1);
					}
				}
				else
				{
					// travelling right DOES NOT wraparound
					if(m_ActiveDataIndex - 1 >= 0)
					{
						if(m_PreventMovement)
						{
							return;
						}
						AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
						UpdateData(-1);
					}

				}
			}
			else
			{
				// just let the button event continue
				InteractionManager.Instance.ContinueCast();
			}
		}

		private void HandleOnActiveCardThemeLoadComplete(object _sender, System.EventArgs _args)
		{
			// Only the card holding the active theme's data carries on; loads that finish on side
			// cards are ignored.
			ThemeCarouselCard card = (ThemeCarouselCard)_sender;
			if(card.DataVO != m_ThemeInstances[m_ActiveDataIndex])
			{
				return;
			}
			Debug.Log("ACTIVE CARD THEME LOAD COMPLETE");
			AppContent.Instance.GenericLoader.HideLoader();
			// Removed from this card in UpdateData before the active card changes.
			m_Content.Cards[m_ActiveCardIndex].OnUnlockStatusChanged += HandleOnActiveCardUnlockStatusChanged;

			// Set active card's background color
			ThemeInstanceVO themeInstance = m_ThemeInstances[m_ActiveDataIndex];
			AppContent.Instance.HostController.ActiveTheme = themeInstance.Theme;
			m_Content.ActiveBackground.SetBaseColor(ColorUtil.HexToColor24(themeInstance.Theme.CarouselBaseColor),m_IsFirstTransitionComplete);
			m_Content.ActiveBackground.SetShadowColor(ColorUtil.HexToColor24(themeInstance.Theme.CarouselShadowColor),m_IsFirstTransitionComplete);
			m_Content.ActiveBackground.SetStarBurstColor(ColorUtil.HexToColor24(themeInstance.Theme.CarouselStarBurstColor),m_IsFirstTransitionComplete);

			// Called directly so the locked overlay matches the current unlock state without
			// waiting for a change event.
			HandleOnActiveCardUnlockStatusChanged(null, null);

			m_IsFirstTransitionComplete = true;
			m_PreventMovement = false;
		}

		private void SetCardData()
		{
			// We will set the data based on the reference indexes held in the class level variables
			ThemeInstanceVO activeData = m_ThemeInstances[m_ActiveDataIndex];
			ThemeInstanceVO rightData = m_ThemeInstances[m_RightDataIndex];
			ThemeInstanceVO leftData = m_ThemeInstances[m_LeftDataIndex];
			// Movement stays blocked until HandleOnActiveCardThemeLoadComplete sees the active
			// theme finish loading.
			m_PreventMovement = true;

			m_Content.Cards[m_ActiveCardIndex].IsActiveCard = true;
			// All cards share one lookup, so a theme's handle is created once and reused as cards
			// cycle.
			m_Content.Cards[m_ActiveCardIndex].InitData(activeData, m_ThemeLoaderLookup);

			m_Content.Cards[m_RightCardIndex].IsActiveCard = false;
			m_Content.Cards[m_RightCardIndex].InitData(rightData, m_ThemeLoaderLookup);

			m_Content.Cards[m_LeftCardIndex].IsActiveCard = false;
			m_Content.Cards[m_LeftCardIndex].InitData(leftData, m_ThemeLoaderLookup);
		}

		private void HandleOnActiveCardUnlockStatusChanged(object _sender, System.EventArgs _args)
		{
			ThemeInstanceVO activeTheme = m_ThemeInstances[m_ActiveDataIndex];
			// Unlocked themes get a fully transparent blocker; locked ones get black at 75%
			// opacity.
			if(activeTheme.IsUnlocked)
			{
				m_Content.ActiveBackground.SetLockedBlockerColor(new Color(0,0,0,0), m_IsFirstTransitionComplete);
			}
			else
			{
				m_Content.ActiveBackground.SetLockedBlockerColor(new Color(0,0,0,0.75f), m_IsFirstTransitionComplete);
			}
		}

		private void SetArrowStates()
		{
			Debug.Log("DATA INDEX " + m_ActiveDataIndex + " COUNT " + m_ThemeInstances.Count);
			// The arrow handlers do not check bounds themselves and rely on this hiding at the
			// first and last themes.
			if(m_ActiveDataIndex == 0)
			{
				m_Content.LeftArrow.gameObject.SetActive(false);
			}
			else
			{
				m_Content.LeftArrow.gameObject.SetActive(true);
			}
			if(m_ActiveDataIndex == m_ThemeInstances.Count - 1)
			{
				m_Content.RightArrow.gameObject.SetActive(false);
			}
			else
			{
				m_Content.RightArrow.gameObject.SetActive(true);
			}
		}

		private void SetCardPositions()
		{
			// RESET CARD HOLDER
			m_Content.CardHolder.localPosition = Vector3.zero;

			// Set active card position
			ThemeCarouselCard card = m_Content.Cards[m_ActiveCardIndex];
			// The holder snaps back to zero after each slide. Placing the new active card at zero
			// puts it where the tween left it, so the snap does not show.
			card.transform.localPosition = Vector3.zero;

			// Set right card position
			card = m_Content.Cards[m_RightCardIndex];
			Vector3 newPos = Vector3.zero;
			// Neighbours sit one slide width to each side; a width of 10 puts the right card at x
			// 10 and the left card at x -10.
			newPos.x += m_WorldScreenWidth;
			card.transform.localPosition = newPos;

			// Set left card position
			card = m_Content.Cards[m_LeftCardIndex];
			newPos = Vector3.zero;
			newPos.x -= m_WorldScreenWidth;
			card.transform.localPosition = newPos;
		}

		private void HandleLeftArrowOnPressed(object _sender, InteractionEventArgs _args)
		{
			if(m_PreventMovement)
			{
				return;
			}
			AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
			UpdateData(-1);
		}

		private void HandleRightArrowOnPressed(object _sender, InteractionEventArgs _args)
		{
			if(m_PreventMovement)
			{
				return;
			}
			AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
			UpdateData(1);
		}

		/// <summary>
		/// Wraps around the Cards array: one past the end becomes 0, and -1 becomes the last card.
		/// </summary>
		private int ClampCardIndex(int _index)
		{
			if(_index >= m_Content.Cards.Length)
			{
				return 0;
			}
			else if(_index < 0)
			{
				return m_Content.Cards.Length - 1;
			}
			return _index;
		}

		/// <summary>
		/// Maps out-of-range neighbour indices to fixed in-range items so off-end cards still get
		/// data. With 6 themes, 6 maps to 3 and -1 maps to 2. Those cards stay off-screen because
		/// movement past either end is blocked.
		/// </summary>
		private int ClampDataIndex(int _index)
		{
			if(_index >= m_ThemeInstances.Count)
			{
				return m_ThemeInstances.Count - 3;
			}
			else if(_index < 0)
			{
				return 2;
			}
			return _index;
		}

		private void UpdateData(int _direction)
		{
			// A second request during a slide is dropped rather than queued.
			if(m_IsTransitioning)
			{
				return;
			}

			m_IsTransitioning = true;
			// Detached before the active index changes; the load handler re-attaches it to the new
			// active card.
			m_Content.Cards[m_ActiveCardIndex].OnUnlockStatusChanged -= HandleOnActiveCardUnlockStatusChanged;

			// Update Indicies
			m_ActiveDataIndex += _direction;

			// Now, continue updating the indexes based on the active
			m_RightDataIndex = ClampDataIndex(m_ActiveDataIndex + 1);
			m_LeftDataIndex = ClampDataIndex(m_ActiveDataIndex - 1);

			//update pagination
			m_Content.PaginationIndicator.SetActiveIndex(m_ActiveDataIndex);
			

			// Now, setup the card indicies
			m_ActiveCardIndex = ClampCardIndex(m_ActiveCardIndex + _direction);
			// With three cards, active card 2 moving +1 wraps to 0, which gives right card 1 and
			// left card 2.
			m_RightCardIndex = ClampCardIndex(m_ActiveCardIndex + 1);
			m_LeftCardIndex = ClampCardIndex(m_ActiveCardIndex - 1);

			SetArrowStates();
			// Prepare data for transition
			Vector3 newPos = m_Content.CardHolder.transform.localPosition;
			// Direction +1 shifts the holder one width left, bringing the right card to the
			// centre.
			newPos.x -= m_WorldScreenWidth * _direction;
			// Kills any running holder tween without completing it, so only the new one-second
			// move drives it.
			DG.Tweening.DOTween.Kill(m_Content.CardHolder, false);

			// Tween the card holder
			DG.Tweening.ShortcutExtensions
				.DOLocalMove(m_Content.CardHolder, newPos, 1)
				.SetEase(DG.Tweening.Ease.InOutQuad)
				.OnComplete(new DG.Tweening.TweenCallback(OnCardSlideComplete));
		}

		private void OnCardSlideComplete()
		{
			// Set positions of the cards and data
			SetCardPositions();
			// Data is reloaded after the cards are re-laid. This sets m_PreventMovement again
			// until the new active theme loads.
			SetCardData();
			m_IsTransitioning = false;
		}

		private void HandleBackBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			// Detached at once so repeated presses cannot open the main menu more than once.
			m_Content.BackBtn.OnPressed -= HandleBackBtnOnPressed;

			// Read in PlayOut to clear the host's active theme.
			m_IsGoingToMainMenu = true;
			AppContent.Instance.ContentManager.Show<ViewBlastMainMenuController>(new ViewBlastMainMenuController(null));
		}
	}
}
