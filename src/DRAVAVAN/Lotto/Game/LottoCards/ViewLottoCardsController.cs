/*
 * Runs the daily path's lotto card screen. After the prefab loads, one LottoNumberManager is built
 * per step, and each of its numbers gets a cloned button, with two dictionaries linking numbers
 * and buttons. Taps, quick pick and clear act on the current step's manager, then buttons are
 * repainted from the numbers' states. Submit either moves a power prize card to step two or sends
 * the picks through PlayLottoCardService, after an encouragement prompt on power cards. The screen
 * clears itself only after the path manager reports new progress and the progress bar has played.
 */
using System;
using System.Collections.Generic;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Net;
using Altetia.UGUI.Controls;
using DG.Tweening;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Game.ScratchCard;
using DRAVAVAN.Lotto.Manager;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	/// <summary>
	/// The lotto card of the daily path: the player picks NumbersToPick of NumbersToPickFrom by hand
	/// or with quick pick, then, on power prize cards, the power numbers on a second step, and
	/// submits the card. Once the server has the card, OnComplete is raised and the screen closes
	/// after the progress bar has shown the path's progress.
	/// </summary>
	public class ViewLottoCardsController : BaseLottoUGUIController
	{
		#region Events
		/// <summary>
		/// OnNumberPicked and OnPowerNumberPicked fire only when a tap actually changed a
		/// selection.
		/// </summary>
		public event EventHandler OnNumberPicked;
		public event EventHandler OnPowerNumberPicked;
		public event EventHandler OnQuickPickClicked;
		public event EventHandler OnContinueClicked;
		public event EventHandler OnSubmitClicked;
		/// <summary>
		/// The card was submitted.
		/// </summary>
		public event EventHandler OnComplete;
		#endregion

		#region Members
		private LottoPathElementDataVO m_DataVO;
		private ViewLottoCardsContent m_Content;
		private LottoNumberManager m_Numbers;
		private LottoNumberManager m_PowerNumbers;
		/// <summary>
		/// m_Buttons and m_ButtonData hold the same pairs in both directions: a tap finds its
		/// number by button, and a refresh finds each button by number. Both hold the numbers of
		/// both steps.
		/// </summary>
		private readonly Dictionary<LottoNumberVO, LottoNumberButton> m_Buttons = new Dictionary<LottoNumberVO, LottoNumberButton>();
		private readonly Dictionary<LottoNumberButton, LottoNumberVO> m_ButtonData = new Dictionary<LottoNumberButton, LottoNumberVO>();
		private ViewLottoCardsTutorialController m_Tutorial;
		/// <summary>
		/// False on step one. Nothing in this class sets it back to false, so a card cannot return
		/// from the power numbers to step one.
		/// </summary>
		private bool m_IsStepTwo;
		/// <summary>
		/// Set when the send starts or the power prompt opens, and cleared only when a send fails.
		/// While it is set, number taps, quick pick, clear, submit and close do nothing.
		/// </summary>
		private bool m_IsSubmitting;
		#endregion

		public ViewLottoCardsController(LottoPathElementDataVO _data)
			: base("UGUI VIEW", "ViewLottoCards_KProc.prefab", "LibraryViewLottoCardsDefaultAssets")
		{
			m_DataVO = _data;
		}

		#region Properties
		/// <summary>
		/// All numbers of the first step are picked.
		/// </summary>
		public bool IsPickTotal
		{
			get { return m_Numbers.IsPickTotal; }
		}

		/// <summary>
		/// A card with no secondary picks has one step: m_PowerNumbers stays null and the step
		/// label is empty.
		/// </summary>
		private bool HasPowerStep
		{
			get { return m_DataVO.SecondaryNumbersToPick > 0; }
		}
		#endregion

		#region Controller Hooks
		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Inserted at index 0 so the loader shows before the preload steps already queued.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));

			// Only cards with asset bundle data add an extra library and a sprite atlas lookup
			// step, which is appended after the other queued steps.
			if (!string.IsNullOrEmpty(m_DataVO.AssetBundleData))
			{
				LibraryVO library = ViewScratchCardController.PrepAssetBundleLibVO(m_DataVO);
				_libraryHandle.AddLibraries(library);
				_preloadContentCommand.AppendCommand(new LoadLottoCardSpriteAtlasLookupCommand(library));
			}
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<ViewLottoCardsContent>();
			m_Content.TransitionManager.Init();
			m_Content.TransitionManager.InitStart();
			// Unsubscribed in DisposeSelf; it is the only content handler added before play-in.
			m_Content.TransitionManager.OnRequestProgressBarShow += HandleOnRequestProgressBarShow;

			// The manager is built before the buttons, because BuildButtons copies each number's
			// starting state.
			m_Numbers = new LottoNumberManager(m_DataVO.NumbersToPickFrom, m_DataVO.NumbersToPick);
			BuildButtons(m_Numbers, m_Content.LottoNumberButtonTemplate, m_Content.LottoNumberContainer.transform);
			if (HasPowerStep)
			{
				m_PowerNumbers = new LottoNumberManager(m_DataVO.SecondaryNumbersToPickFrom, m_DataVO.SecondaryNumbersToPick);
				BuildButtons(m_PowerNumbers, m_Content.LottoNumberButtonPowerPrizeTemplate, m_Content.PowerPrizeNumberContainer.transform);
			}

			m_Content.ClearBtnLbl.text = "CLEAR";
			m_Content.QuickPickBtnLbl.text = "QUICK PICK";
			// The "N0" format gives whole dollars with group separators, so 2500000 shows as
			// "$2,500,000" under an English culture. The banner copies the same text.
			m_Content.PowerPrizeJackpotAmountLbl.text = "$" + m_DataVO.PowerPrizeValue.ToString("N0");
			m_Content.PowerPrizeBannerJackpotAmountLbl.text = m_Content.PowerPrizeJackpotAmountLbl.text;
			// Hidden here, and shown after play-in only together with the contest banner, so it
			// covers the card just while the banner is up.
			m_Content.ContestBlocker.SetActive(false);
			if (m_DataVO.ContestBannerImage != null)
			{
				m_Content.ContestBannerImage.texture = m_DataVO.ContestBannerImage;
			}

			// Set once here; step changes and picks call the same two methods later.
			UpdateStepLabels();
			UpdateSubmitButton();
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

			Sequence intro = m_Content.TransitionManager.StartIntro();
			// Main starts only when the intro ends, and PlayInComplete is called only after main
			// ends.
			intro.OnComplete(() => m_Content.TransitionManager.StartMain().OnComplete(PlayInComplete));
		}

		/// <summary>
		/// First-time players get the coaching; a card that enters a contest shows its banner.
		/// </summary>
		protected override void InitAfterPlayInComplete()
		{
			// Control buttons get their handlers only now, so taps during the transitions reach
			// nothing. The number buttons were already wired in BuildButtons.
			AddListeners();
			AppContent.Instance.TrackingManager.TrackEvent("LP_LottoCard_" + m_DataVO.TrackingName + "_start", null, TrackingConstants.SDK_LOTTO_SET);

			// The tutorial takes precedence, so a first-time player on a contest card does not get
			// the contest banner here.
			if (!AppContent.Instance.TutorialManager.IsFlagPassed(TutorialConstants.TUTORIAL_LOTTO_CARD_COACHING))
			{
				m_Tutorial = new ViewLottoCardsTutorialController(this);
				m_Tutorial.Start();
			}
			else if (m_DataVO.ContestBannerImage != null)
			{
				m_Content.ContestBlocker.SetActive(true);
				m_Content.TransitionManager.ShowContestBanner();
			}
		}

		protected override void PlayOut()
		{
			RemoveListeners();
			base.PlayOut();
		}
		#endregion

		#region Numbers
		private void BuildButtons(LottoNumberManager _numbers, LottoNumberButton _template, Transform _container)
		{
			// The template stays hidden and only its clones show. Passing false to SetParent keeps
			// each clone's local layout instead of its world position.
			_template.gameObject.SetActive(false);
			foreach (LottoNumberVO number in _numbers)
			{
				LottoNumberButton button = UnityEngine.Object.Instantiate(_template);
				button.transform.SetParent(_container, false);
				button.gameObject.SetActive(true);
				button.Number = number.Number.ToString();
				button.CurrentState = number.CurrentState;
				button.OnClick += HandleNumberButtonOnClick;
				// Dictionary.Add throws on a repeated key, so each number object must appear only
				// once across both managers.
				m_Buttons.Add(number, button);
				m_ButtonData.Add(button, number);
			}
		}

		private void HandleNumberButtonOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			if (m_IsSubmitting)
			{
				return;
			}

			LottoNumberButton button = (LottoNumberButton)_sender;
			LottoNumberVO number = m_ButtonData[button];
			// A number counts as a power number only if it is found in m_PowerNumbers, matched by
			// reference in a linear scan.
			bool isPowerNumber = m_PowerNumbers != null && IsInManager(m_PowerNumbers, number);
			// Only numbers of the current step respond: power number taps are ignored on step one,
			// and first-step taps are ignored on step two.
			if (isPowerNumber != m_IsStepTwo)
			{
				return;
			}

			LottoNumberManager manager = isPowerNumber ? m_PowerNumbers : m_Numbers;
			// When the manager refuses the toggle, no sound plays, nothing is repainted and no
			// event fires.
			if (!manager.ToggleNumberIsSelected(number))
			{
				return;
			}

			// The sound follows the state after the toggle: a newly selected number plays one
			// sound, a deselected number plays the other.
			AppContent.Instance.AudioManager.Play(number.IsSelected ? "LBBTN2.wav" : "LBROWOFF.wav");
			RefreshButtons(manager);

			if (isPowerNumber)
			{
				OnPowerNumberPicked.Dispatch(this);
			}
			else
			{
				OnNumberPicked.Dispatch(this);
			}
		}

		private static bool IsInManager(LottoNumberManager _manager, LottoNumberVO _number)
		{
			foreach (LottoNumberVO number in _manager)
			{
				if (number == _number)
				{
					return true;
				}
			}
			return false;
		}

		private void RefreshButtons(LottoNumberManager _manager)
		{
			foreach (LottoNumberVO number in _manager)
			{
				// Every button of the manager is repainted, not just the tapped one, so any state
				// the manager set reaches the view.
				m_Buttons[number].CurrentState = number.CurrentState;
			}
			// Submit availability follows the active step, so it is refreshed after every change.
			UpdateSubmitButton();
		}

		private LottoNumberManager ActiveManager
		{
			get { return m_IsStepTwo ? m_PowerNumbers : m_Numbers; }
		}
		#endregion

		#region Buttons
		private void HandleQuickPlayBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			if (m_IsSubmitting)
			{
				return;
			}

			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			// Quick pick and clear act only on the current step's numbers; on step two, the step
			// one picks are left untouched.
			ActiveManager.QuickSelectRemainingNumbers();
			RefreshButtons(ActiveManager);
			OnQuickPickClicked.Dispatch(this);
		}

		private void HandleClearBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			if (m_IsSubmitting)
			{
				return;
			}

			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			ActiveManager.ResetSelectedNumbers();
			RefreshButtons(ActiveManager);
		}

		/// <summary>
		/// On a power prize card the first press moves on to the power numbers; the card is sent
		/// once every step is fully picked.
		/// </summary>
		private void HandleSubmitBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			// The press does nothing until the current step is fully picked, which matches the
			// disabled look set by UpdateSubmitButton.
			if (m_IsSubmitting || !ActiveManager.IsPickTotal)
			{
				return;
			}

			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			if (HasPowerStep && !m_IsStepTwo)
			{
				// Moving to step two switches ActiveManager, so the submit button and the labels
				// now read the power numbers.
				m_IsStepTwo = true;
				m_Content.TransitionManager.ShowStepTwo();
				m_Content.TransitionManager.ShowPowerPrizeBall();
				UpdateStepLabels();
				UpdateSubmitButton();
				OnContinueClicked.Dispatch(this);
				return;
			}

			// OnSubmitClicked fires before the send, on both kinds of card.
			OnSubmitClicked.Dispatch(this);
			if (HasPowerStep)
			{
				// The power prize card shows the chosen power number before it is sent.
				m_IsSubmitting = true;
				// The config is parsed from the card's ConfigData JSON on each press. SubmitCard
				// is passed to the prompt as its callback.
				LottoCardConfigVO config = new LottoCardConfigVO();
				config.Serialization.DeserializeFromJSONString(m_DataVO.ConfigData);
				AppContent.Instance.ContentManager.Show(new PowerPrizeEncouragementPromptController(m_PowerNumbers, config, SubmitCard));
				return;
			}

			SubmitCard();
		}

		private void HandleCloseBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			if (m_IsSubmitting)
			{
				return;
			}

			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			// Handlers are removed before the main menu shows, so further taps on this screen do
			// nothing.
			RemoveListeners();
			LottoPathManager.ShowMainMenu();
		}

		private void HandleRulesBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			// Opens the base rules URL; the day and night paths from AppConfigVO are not used
			// here.
			AppContent.Instance.ShowPrime31Webview(AppContent.Instance.AppData.Config.RulesBaseURL, true);
		}

		private void HandleFactsBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			AppContent.Instance.ShowPrime31Webview(AppContent.Instance.AppData.Config.FactsBaseURL, true);
		}

		private void HandleContestBannerCloseBtnOnClick(object _sender, UGUIInteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			m_Content.ContestBlocker.SetActive(false);
			m_Content.TransitionManager.HideContestBanner();
		}

		private void UpdateStepLabels()
		{
			m_Content.SubmitBtnLbl.text = HasPowerStep && !m_IsStepTwo ? "CONTINUE" : "SUBMIT";
			m_Content.StepLbl.text = HasPowerStep ? (m_IsStepTwo ? "STEP 2 OF 2" : "STEP 1 OF 2") : string.Empty;
			m_Content.PowerPrizeStepLblGO.SetActive(HasPowerStep);
		}

		private void UpdateSubmitButton()
		{
			bool canSubmit = ActiveManager.IsPickTotal;
			m_Content.SubmitBtnEnabled.gameObject.SetActive(canSubmit);
			m_Content.SubmitBtnDisabled.gameObject.SetActive(!canSubmit);
		}
		#endregion

		#region Submit
		private void SubmitCard()
		{
			m_IsSubmitting = true;
			AppContent.Instance.ProgressBarHUDController.ShowSubmissionBar("SUBMITTING YOUR CARD...");

			// Copies of the selected numbers are sent, and the power numbers are null on a card
			// without a power step. The email comes from PendingLocalLoadUserData, not from
			// UserData.
			PlayLottoCardService service = new PlayLottoCardService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress,
				new List<LottoNumberVO>(m_Numbers.GetSelectedNumbers()), m_DataVO.SetItemID,
				m_PowerNumbers != null ? new List<LottoNumberVO>(m_PowerNumbers.GetSelectedNumbers()) : null);
			service.Call(HandlePlayLottoCardSuccess, HandlePlayLottoCardFailure);
		}

		/// <summary>
		/// A card that entered a contest says so on the submission bar before the path moves on.
		/// </summary>
		private void HandlePlayLottoCardSuccess(object _sender, RESTServiceEventArgs _e)
		{
			// The reply can arrive after the screen is gone, and a disposed controller ignores it.
			if (IsDisposed)
			{
				return;
			}

			PlayLottoCardSRVO response = _e.CastService<PlayLottoCardService>().PlayLottoCardResponse;
			AppContent.Instance.TrackingManager.TrackEvent("LP_LottoCard_" + m_DataVO.TrackingName + "_submit", null, TrackingConstants.SDK_LOTTO_SET);

			// For example, a ContestName of "Weekly Draw" gives "You're entered in Weekly Draw!".
			string message = response.WasContestEntered ? "You're entered in " + response.ContestName + "!" : "Your card has been submitted!";
			// CompleteCard runs only when the bar finishes.
			AppContent.Instance.ProgressBarHUDController.ShowContestEntrySubmissionBar(message, 1f, CompleteCard);
		}

		private void HandlePlayLottoCardFailure(object _sender, RESTServiceEventArgs _e)
		{
			if (IsDisposed)
			{
				return;
			}

			// Only a failure clears the flag, so the player can pick and submit again after the
			// error.
			m_IsSubmitting = false;
			AppContent.Instance.ProgressBarHUDController.HideSubmissionBar();
			AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
				.AddHeader("ERROR")
				.AddMessage("Your card could not be submitted. Please try again.")
				.AddButton("OK"), null);
		}

		private void CompleteCard()
		{
			// The handler is subscribed before OnComplete is raised, so a progress update raised
			// while OnComplete is handled still reaches this screen.
			AppContent.Instance.LottoPathManager.OnPathProgressUpdated += HandlePathProgressUpdated;
			OnComplete.Dispatch(this);
		}

		/// <summary>
		/// The screen closes once the progress bar has shown the progress the card made.
		/// </summary>
		private void HandlePathProgressUpdated(object _sender, EventArgs _e)
		{
			// The handler unsubscribes first, so only the first progress update closes the screen.
			AppContent.Instance.LottoPathManager.OnPathProgressUpdated -= HandlePathProgressUpdated;
			// ClearSelf runs only after the bar has been shown and then hidden.
			AppContent.Instance.ProgressBarHUDController.ShowProgressBar(() => AppContent.Instance.ProgressBarHUDController.HideProgressBar(ClearSelf));
		}

		private void HandleOnRequestProgressBarShow(object _sender, EventArgs _e)
		{
			// This bar is requested by the transitions, and it hides without closing the screen.
			AppContent.Instance.ProgressBarHUDController.ShowProgressBar(() => AppContent.Instance.ProgressBarHUDController.HideProgressBar(null));
		}
		#endregion

		#region Listeners
		private void AddListeners()
		{
			m_Content.QuickPlayBtn.OnClick += HandleQuickPlayBtnOnClick;
			m_Content.ClearBtn.OnClick += HandleClearBtnOnClick;
			m_Content.SubmitBtn.OnClick += HandleSubmitBtnOnClick;
			m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
			m_Content.RulesBtn.OnClick += HandleRulesBtnOnClick;
			m_Content.FactsBtn.OnClick += HandleFactsBtnOnClick;
			m_Content.ContestBannerCloseBtn.OnClick += HandleContestBannerCloseBtnOnClick;
		}

		private void RemoveListeners()
		{
			m_Content.QuickPlayBtn.OnClick -= HandleQuickPlayBtnOnClick;
			m_Content.ClearBtn.OnClick -= HandleClearBtnOnClick;
			m_Content.SubmitBtn.OnClick -= HandleSubmitBtnOnClick;
			m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
			m_Content.RulesBtn.OnClick -= HandleRulesBtnOnClick;
			m_Content.FactsBtn.OnClick -= HandleFactsBtnOnClick;
			m_Content.ContestBannerCloseBtn.OnClick -= HandleContestBannerCloseBtnOnClick;
		}
		#endregion

		protected override void DisposeSelf()
		{
			// This also covers a screen disposed before progress arrived; in C#, removing a
			// handler that was never added has no effect.
			AppContent.Instance.LottoPathManager.OnPathProgressUpdated -= HandlePathProgressUpdated;

			if (m_Tutorial != null)
			{
				m_Tutorial.Dispose();
				m_Tutorial = null;
			}

			// m_Content stays null if the prefab never loaded, and in that case the view handlers
			// are skipped.
			if (m_Content != null)
			{
				RemoveListeners();
				m_Content.TransitionManager.OnRequestProgressBarShow -= HandleOnRequestProgressBarShow;
				// Number buttons were wired in BuildButtons, not in AddListeners, so they are
				// unhooked here.
				foreach (LottoNumberButton button in m_ButtonData.Keys)
				{
					button.OnClick -= HandleNumberButtonOnClick;
				}
				m_Content = null;
			}

			m_Buttons.Clear();
			m_ButtonData.Clear();
			// Nulling the events drops every outside subscriber.
			OnNumberPicked = null;
			OnPowerNumberPicked = null;
			OnQuickPickClicked = null;
			OnContinueClicked = null;
			OnSubmitClicked = null;
			OnComplete = null;

			base.DisposeSelf();
		}
	}
}
