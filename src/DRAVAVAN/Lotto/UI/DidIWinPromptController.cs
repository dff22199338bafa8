/*
 * Shows the player's lotto card results for a chosen draw date, in three tabs: power-prize cards,
 * regular lotto cards and VIP cards. During preload a loader is shown and a
 * CheckLottoResultsCommand runs for yesterday and the next power-prize draw day. Once the prefab
 * is loaded, the controller scales the layout, reads the command's results, clones template
 * elements into each tab's container and opens the lotto tab. Tab handlers hide every container,
 * show the chosen one and resize the scroll content. A date change runs a new command, and its
 * completion rebuilds all cards and reopens the current tab.
 */
using UnityEngine;
using UnityEngine.UI;
using Altetia.UGUI.Controls;
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;
using Altetia.AssetManagement;


namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// The tab handlers share m_CurrentCardType and m_PreviousCardType. SetCardType keeps the shown
	/// tab's button unsubscribed, so tapping the active tab again does nothing.
	/// </summary>
	public class DidIWinPromptController : AbstractPromptController
	{
		#region Constants

		/// <summary>
		/// Height of one power-prize card; the power-prize container becomes this times the card
		/// count, e.g. 3 cards give 655 * 3 = 1965.
		/// </summary>
		private const float POWER_PRIZE_CARD_HEIGHT = 655;
		private const float POWER_PRIZE_DRAWING_NUMBERS_HEIGHT = 160;
		/// <summary>
		/// Height of one card on the lotto and VIP tabs, where day and night cards both count; 2
		/// day plus 3 night cards give 412 * 5 = 2060.
		/// </summary>
		private const float LOTTO_CARD_HEIGHT = 412;
		/// <summary>
		/// Added to the lotto or VIP container height to size the scroll content, e.g. 2060 + 266 =
		/// 2326.
		/// </summary>
		private const float BASE_CONTENT_LAYOUT = 266;
		/// <summary>
		/// Added to the power-prize container height in place of BASE_CONTENT_LAYOUT, e.g. 1965 +
		/// 426 = 2391.
		/// </summary>
		private const float POWER_PRIZE_CONTENT_LAYOUT = 426;

		/// <summary>
		/// Max/min pair given to AspectRatioUtil.GetScaledScreenHeight to size the main scroll
		/// viewport.
		/// </summary>
		private const float FULL_HEIGHT_MAX = 1152;
		private const float FULL_HEIGHT_MIN = 800;
		/// <summary>
		/// Max/min pair for the viewports of the how-it-works and match-key prompts.
		/// </summary>
		private const float LOWER_PROMPT_HEIGHT_MAX = 955.25f;
		private const float LOWER_PROMPT_HEIGHT_MIN = 605;

		#endregion

		#region Private Fields

		/// <summary>
		/// Views from the loaded prefab, set in InitAfterPrefabLoadComplete and set to null in
		/// DisposeSelf; most methods dereference it.
		/// </summary>
		private DidIWinPromptContent 		m_Content;

		// Power Prize
		private CardType                    m_CurrentCardType = CardType.LOTTO_CARD;
		/// <summary>
		/// The tab that was left, whose button handler SetCardType attaches again so that tab can
		/// be picked later.
		/// </summary>
		private CardType                    m_PreviousCardType = CardType.LOTTO_CARD;
		/// <summary>
		/// Result data taken from the most recent CheckLottoResultsCommand; replaced on every date
		/// change.
		/// </summary>
		private LottoPathCardsDataVO        m_PowerPrizeDataVO;
		/// <summary>
		/// Cloned card elements, destroyed and rebuilt by InitCards on every reload.
		/// </summary>
		private List<AbstractLottoCardElement> m_PowerPrizeLottoCards 	= new List<AbstractLottoCardElement>();
		/// <summary>
		/// Number elements for the power-prize draw, rebuilt from the first day-time card's winning
		/// numbers.
		/// </summary>
		private List<LottoCardNumberElement> m_PowerPrizeDrawingNumbers = new List<LottoCardNumberElement>();

		// Non-Power Prize
		private LottoPathCardsDataVO        m_NonPowerPrizeDataVO;
		private List<AbstractLottoCardElement> m_LottoCards             = new List<AbstractLottoCardElement>();
		/// <summary>
		/// Built from the VIP day-time and VIP twilight card lists.
		/// </summary>
		private List<AbstractLottoCardElement> m_VIPLottoCards          = new List<AbstractLottoCardElement>();

		/// <summary>
		/// Created during preload and replaced by a new instance on each date change;
		/// HandleNewCardDataOnComplete reads whichever instance is current.
		/// </summary>
		private CheckLottoResultsCommand	m_CheckLottoResultsCommand;

		/// <summary>
		/// Starts on the configured power-prize draw weekday; the dropdown can change it.
		/// </summary>
		private DateTime 			        m_SelectedPowerPrizeDay;
		private DateTime                    m_SelectedNonPowerPrizeDay;

		/// <summary>
		/// Toggle state of the two lower prompts; the info and match-key handlers keep at most one
		/// of them true.
		/// </summary>
		private bool                        m_IsHowItWorksPromptOpen;
		private bool                        m_IsMatchKeyPromptOpen;

		#endregion

		/// <summary>
		/// Identifies the shown tab. It also picks the date picker: POWER_PRIZE opens the dropdown,
		/// the other two open the calendar.
		/// </summary>
		private enum CardType
		{
			POWER_PRIZE,
			LOTTO_CARD,
			VIP
		}

		public DidIWinPromptController() : base("UGUI PROMPT","DidIWinPrompt_KProc.prefab",new string[] { "LibraryL22LottoPathAssets" })
		{
		}

		/// <summary>
		/// The loader goes in at index 0 so it shows before the other preload steps run. The
		/// results command is appended so it runs last, and InitAfterPrefabLoadComplete reads its
		/// results.
		/// </summary>
		protected override void PreloadContentHook (Altetia.Command.SequentialCommand _preloadContentCommand, Altetia.AssetManagement.LibraryHandle _libraryHandle)
		{
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));

			// The regular lotto date starts one day before the current local time.
			m_SelectedNonPowerPrizeDay = DateTime.Now.Subtract(TimeSpan.FromDays(1));
			// Searches forward from today for the draw weekday. DayOfWeek cast to int runs from
			// Sunday 0 to Saturday 6, so the config value must lie in that range for the loop to
			// end. With today a Wednesday (3) and a draw day of 5, the loop steps to Thursday and
			// stops on Friday; if today is the draw day, today is kept.
			m_SelectedPowerPrizeDay = m_SelectedNonPowerPrizeDay.AddDays(1);
			while((int) m_SelectedPowerPrizeDay.DayOfWeek != AppContent.Instance.AppData.Config.PowerPrizeDrawDay)
			{
				m_SelectedPowerPrizeDay = m_SelectedPowerPrizeDay.AddDays(1);
			}

			// Not executed here; it runs as the last step of the preload sequence.
			m_CheckLottoResultsCommand = new CheckLottoResultsCommand(m_SelectedNonPowerPrizeDay, m_SelectedPowerPrizeDay);
			_preloadContentCommand.AppendCommand(m_CheckLottoResultsCommand);
		}

		/// <summary>
		/// Needs the preload command to have finished, because it reads its results. The card build
		/// at the end needs the layout and data set up above it.
		/// </summary>
		public override void InitAfterPrefabLoadComplete ()
		{
			base.InitAfterPrefabLoadComplete ();

			m_Content = GetContent<DidIWinPromptContent> ();
			ContentVisuals = m_Content.Visuals;
			// Prefab root height, captured before the scaling below.
			ScreenHeight = m_Content.GetComponent<RectTransform>().sizeDelta.y;

			Vector3 screenScale = AspectRatioUtil.GetFullScale();
			m_Content.Visuals.localScale = screenScale;
			m_Content.Prompts.localScale = screenScale;

			// Both heights come from the same scaling helper and are applied to the viewport
			// height only; each width stays as it was.
			float fullHeight = AspectRatioUtil.GetScaledScreenHeight(FULL_HEIGHT_MAX, FULL_HEIGHT_MIN);
			float lowerPromptHeight = AspectRatioUtil.GetScaledScreenHeight(LOWER_PROMPT_HEIGHT_MAX, LOWER_PROMPT_HEIGHT_MIN);

			m_Content.ScrollViewPort.sizeDelta = new Vector2(m_Content.ScrollViewPort.sizeDelta.x, fullHeight);
			m_Content.HIWScrollViewPort.sizeDelta = new Vector2(m_Content.HIWScrollViewPort.sizeDelta.x, lowerPromptHeight);
			m_Content.MatchKeyScrollViewPort.sizeDelta = new Vector2(m_Content.MatchKeyScrollViewPort.sizeDelta.x, lowerPromptHeight);

			m_PowerPrizeDataVO = m_CheckLottoResultsCommand.PowerPrizeCardsDataVO;
			m_NonPowerPrizeDataVO = m_CheckLottoResultsCommand.NonPowerPrizeCardsDataVO;

			m_Content.DateLbl.text = m_SelectedNonPowerPrizeDay.ToString("yyyy MMMMM dd");

			// The calendar is given the date before Init, and both pickers receive this controller
			// and start hidden.
			m_Content.CalendarPrompt.SelectDate(m_SelectedNonPowerPrizeDay);
			m_Content.CalendarPrompt.Init(m_SelectedNonPowerPrizeDay, this);
			m_Content.CalendarPrompt.gameObject.SetActive(false);

			m_Content.DropdownPrompt.Init(m_SelectedPowerPrizeDay, this);
			m_Content.DropdownPrompt.gameObject.SetActive(false);
			m_Content.DropdownPrompt.CheckSelection(m_SelectedPowerPrizeDay);

			m_Content.InfoSelectedImg.enabled = false;
			m_Content.MatchKeySelectedImg.enabled = false;

			// These are templates; InitCards and the number loop clone them and activate each
			// clone, so the originals stay hidden.
			m_Content.PowerPrizeCardElement.gameObject.SetActive(false);
			m_Content.LottoCardElement.gameObject.SetActive(false);
			m_Content.VIPCardElement.gameObject.SetActive(false);
			m_Content.PowerPrizeNumberElement.gameObject.SetActive(false);

			// InitialSelection runs last because the tab handler sizes the scroll content from
			// container heights that InitAllCards sets.
			GenerateMatchKeyColumns();
			InitCopyText();
			InitAllCards();
			InitialSelection(false);
		}


		/// <summary>
		/// Hides the loader shown by the ShowLoaderCommand from preload before the prompt animates
		/// in.
		/// </summary>
		protected override void PlayIn ()
		{
			AppContent.Instance.GenericLoader.HideLoader();
			base.PlayIn ();

		}

		/// <summary>
		/// Buttons get handlers only once play-in has finished, so taps during the animation do
		/// nothing.
		/// </summary>
		protected override void InitAfterPlayInComplete ()
		{
			AddListeners();
		}

		private void InitCopyText()
		{
			m_Content.HIWTitlelbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_DIW_HIW_TITLE");
			m_Content.HIWParagraph1lbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_DIW_HIW_PARAGRAPH_1");
			m_Content.HIWParagraph2lbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_DIW_HIW_PARAGRAPH_2");
			m_Content.HIWParagraph3lbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_DIW_HIW_PARAGRAPH_3");
		}

		/// <summary>
		/// Power-prize cards pair day and night data; lotto uses day and night lists; VIP uses day
		/// and twilight lists.
		/// </summary>
		private void InitAllCards()
		{
			InitCards(m_Content.PowerPrizeCardContainer, m_Content.PowerPrizeCardElement, m_PowerPrizeDataVO.DayTimePowerPrizeCards, m_PowerPrizeDataVO.NightTimePowerPrizeCards, m_PowerPrizeLottoCards, true);
			InitCards(m_Content.LottoCardContainer, m_Content.LottoCardElement, m_NonPowerPrizeDataVO.DayTimeLottoCards, m_NonPowerPrizeDataVO.NightTimeLottoCards, m_LottoCards);
			InitCards(m_Content.VIPLottoCardContainer, m_Content.VIPCardElement, m_NonPowerPrizeDataVO.VIPDayTimeLottoCards, m_NonPowerPrizeDataVO.VIPTwilightLottoCards, m_VIPLottoCards);
		}

		/// <summary>
		/// Hides every card panel and calls SetActive(false) on every tab button, so
		/// UpdateSelectedTab can then mark only the chosen one.
		/// </summary>
		private void ResetAllCardLayouts()
		{
			m_Content.NoCardDataContainer.gameObject.SetActive(false);
			m_Content.PowerPrizeCardContainer.gameObject.SetActive(false);
			m_Content.PowerPrizeDrawingNumbersContainer.gameObject.SetActive(false);
			m_Content.LottoCardContainer.gameObject.SetActive(false);
			m_Content.VIPLottoCardContainer.gameObject.SetActive(false);

			m_Content.PowerPrizeCardsBtn.SetActive(false);
			m_Content.LottoCardsBtn.SetActive(false);
			m_Content.VIPLottoCardsBtn.SetActive(false);
		}

		/// <summary>
		/// After a date reload the current tab is reopened, except that the VIP tab falls back to
		/// the lotto tab. On first load, SetCardType copies the current type into the previous one,
		/// so the POWER_PRIZE set here becomes LOTTO_CARD. It then removes and re-adds the lotto
		/// handler, leaving it attached once.
		/// </summary>
		private void InitialSelection(Boolean isCalendarSelection)
		{
			if(isCalendarSelection)
			{
				if(m_CurrentCardType != CardType.POWER_PRIZE)
				{
					HandleLottoCardsBtnOnClick(null, null);
				} else
				{
					HandlePowerPrizeCardsBtnOnClick(null, null);
				}
			} else
			{
				m_CurrentCardType = CardType.LOTTO_CARD;
				m_PreviousCardType = CardType.POWER_PRIZE;
				HandleLottoCardsBtnOnClick(null, null);
			}
		}

		/// <summary>
		/// In power-prize mode, first rebuilds the draw numbers from the first day-time card, then
		/// rebuilds the card list. The container height is set from how many cards were made.
		/// </summary>
		private void InitCards(RectTransform cardContainer, AbstractLottoCardElement copyElement, LottoCardDataVO dayTimeDataVO, LottoCardDataVO nightTimeDataVO, List<AbstractLottoCardElement> elementList, Boolean isPowerPrize = false)
		{
			if(isPowerPrize)
			{
				ClearDrawingNumbers(m_PowerPrizeDrawingNumbers);

				m_Content.NumbersPendingLbl.gameObject.SetActive(false);

				m_Content.PowerPrizePowerNumberLbl.text = String.Empty;
				// Power-prize mode reads Cards[0], so the day-time list must hold at least one
				// card.
				Boolean hasPowerPrizeNumber = dayTimeDataVO.Cards[0].SecondaryWinningNumbers.Count > 0;
				// Only the first secondary number is shown; with none, the label is empty and the
				// ball image is hidden.
				m_Content.PowerPrizePowerNumberLbl.text = hasPowerPrizeNumber ? dayTimeDataVO.Cards[0].SecondaryWinningNumbers[0].ToString() : String.Empty;
				m_Content.PowerPrizeBallImg.enabled = hasPowerPrizeNumber;

				// An empty winning-number list means no draw result yet, so the pending label is
				// shown instead of number elements.
				if(dayTimeDataVO.Cards[0].WinningNumbers.Count > 0)
				{
					for(int i = 0; i < dayTimeDataVO.Cards[0].WinningNumbers.Count; i++)
					{
						String numberText = dayTimeDataVO.Cards[0].WinningNumbers[i].ToString();

						LottoCardNumberElement numberObject = GameObject.Instantiate(m_Content.PowerPrizeNumberElement);
						numberObject.gameObject.SetActive(true);
						numberObject.Init(numberText, m_Content.PowerPrizeNumbersContainer);
						m_PowerPrizeDrawingNumbers.Add(numberObject);
					}
				} else
				{
					m_Content.NumbersPendingLbl.gameObject.SetActive(true);
				}
			}

			// Existing elements are destroyed first, so a reload does not stack a second set of
			// cards in the container.
			ClearCards(elementList);

			Int32 arraySize = 0;
			if(isPowerPrize)
			{
				// One element per day-time card, paired with the night-time card at the same
				// index, so the night list must have at least as many cards.
				for(int j = 0; j < dayTimeDataVO.Cards.Count; j++)
				{
					LottoCardPowerPrizeElement cardObjectPP = GameObject.Instantiate(copyElement) as LottoCardPowerPrizeElement;
					cardObjectPP.gameObject.SetActive(true);
					cardObjectPP.Init(dayTimeDataVO.Cards[j], nightTimeDataVO.Cards[j], cardContainer.transform);
					elementList.Add(cardObjectPP);
					arraySize++;
				}
			} else
			{
				// Null lists are skipped in lotto and VIP mode. Day cards are given true and night
				// or twilight cards false as the third Init argument.
				if(dayTimeDataVO != null)
				{
					for(int j = 0; j < dayTimeDataVO.Cards.Count; j++)
					{
						LottoCardElement cardObject = GameObject.Instantiate(copyElement) as LottoCardElement;
						cardObject.gameObject.SetActive(true);
						cardObject.Init(dayTimeDataVO.Cards[j], cardContainer.transform, true);
						elementList.Add(cardObject);
						arraySize++;
					}
				}

				if(nightTimeDataVO != null)
				{
					for(int j = 0; j < nightTimeDataVO.Cards.Count; j++)
					{
						LottoCardElement cardObject = GameObject.Instantiate(copyElement) as LottoCardElement;
						cardObject.gameObject.SetActive(true);
						cardObject.Init(nightTimeDataVO.Cards[j], cardContainer.transform, false);
						elementList.Add(cardObject);
						arraySize++;
					}
				}
			}

			// Changing the height of the card container after the cards spawn.
			Vector2 cardContainerSize = cardContainer.sizeDelta;
			// Example: 4 lotto cards give 412 * 4 = 1648; 0 cards give a height of 0.
			Single containerHeight = isPowerPrize ? POWER_PRIZE_CARD_HEIGHT * arraySize : LOTTO_CARD_HEIGHT * arraySize;
			cardContainerSize.y = containerHeight;
			cardContainer.sizeDelta = cardContainerSize;
		}

		/// <summary>
		/// Each element's GameObject is passed to Destroy before the list is emptied, so no
		/// reference to a destroyed card remains in the list.
		/// </summary>
		private void ClearCards(List<AbstractLottoCardElement> elementList)
		{
			for(int i = elementList.Count - 1; i >= 0; i--)
			{
				GameObject.Destroy(elementList[i].gameObject);
			}
			elementList.Clear();
		}

		private void ClearDrawingNumbers(List<LottoCardNumberElement> elementList)
		{
			for(int i = elementList.Count - 1; i >= 0; i--)
			{
				GameObject.Destroy(elementList[i].gameObject);
			}
			elementList.Clear();
		}

		private void UpdateSelectedTab(LottoImageEnableUGUIButton tabButton)
		{
			tabButton.SetActive(true);
		}

		/// <summary>
		/// Adds up the card counts of the non-null lists, e.g. a null day list and 2 night cards
		/// give 2, so the card container is shown.
		/// </summary>
		private void CheckActiveCards(List<LottoCardDataVO> dataVO, GameObject cardElementParent)
		{
			Int32 arraySize = 0;
			for(int i = 0; i < dataVO.Count; i++)
			{
				if(dataVO[i] != null)
				{
					arraySize += dataVO[i].Cards.Count;
				}
			}
			// Lists holding any cards show the card container; no cards at all shows the no-data
			// panel instead. ResetAllCardLayouts hides both panels first, so only one of them is
			// visible.
			GameObject container = arraySize != 0 ? cardElementParent : m_Content.NoCardDataContainer.gameObject;
			container.SetActive(true);
		}

		/// <summary>
		/// Removes the handler of the tab being shown and attaches the handler of the tab just
		/// left. When both types are the same, the handler is removed and added back, which leaves
		/// its subscription unchanged.
		/// </summary>
		private void SetCardType(CardType cardType)
		{
			m_PreviousCardType = m_CurrentCardType;
			m_CurrentCardType = cardType;

			// Removing the current button handler and restoring the previous one to not have interactions fire during changes
			switch(m_CurrentCardType)
			{
				case CardType.POWER_PRIZE:
					m_Content.PowerPrizeCardsBtn.OnClick -= HandlePowerPrizeCardsBtnOnClick;
					break;
				case CardType.LOTTO_CARD:
					m_Content.LottoCardsBtn.OnClick -= HandleLottoCardsBtnOnClick;
					break;
				case CardType.VIP:
					m_Content.VIPLottoCardsBtn.OnClick -= HandleVIPLottoCardsBtnOnClick;
					break;
			}

			switch(m_PreviousCardType)
			{
				case CardType.POWER_PRIZE:
					m_Content.PowerPrizeCardsBtn.OnClick += HandlePowerPrizeCardsBtnOnClick;
					break;
				case CardType.LOTTO_CARD:
					m_Content.LottoCardsBtn.OnClick += HandleLottoCardsBtnOnClick;
					break;
				case CardType.VIP:
					m_Content.VIPLottoCardsBtn.OnClick += HandleVIPLottoCardsBtnOnClick;
					break;
			}
		}

		public void HideCalendar()
		{
			m_Content.CalendarPrompt.gameObject.SetActive(false);
		}

		public void HideDropdown()
		{
			m_Content.DropdownPrompt.gameObject.SetActive(false);
		}

		/// <summary>
		/// Starts a new results command with the new lotto date and the current power-prize date,
		/// and shows the loader; HandleNewCardDataOnComplete hides it and rebuilds the cards.
		/// </summary>
		public void UpdateNonPowerPrizeSelectedDate(DateTime date)
		{
			m_SelectedNonPowerPrizeDay = date;
			m_CheckLottoResultsCommand = new CheckLottoResultsCommand(m_SelectedNonPowerPrizeDay, m_SelectedPowerPrizeDay);
			m_CheckLottoResultsCommand.OnComplete += HandleNewCardDataOnComplete;
			m_CheckLottoResultsCommand.Execute();
			AppContent.Instance.GenericLoader.ShowLoader("LOADING", null);
		}

		/// <summary>
		/// Same flow as the lotto date change, but it replaces the power-prize date and keeps the
		/// lotto date.
		/// </summary>
		public void UpdatePowerPrizeSelectedDate(DateTime date)
		{
			m_SelectedPowerPrizeDay = date;
			m_CheckLottoResultsCommand = new CheckLottoResultsCommand(m_SelectedNonPowerPrizeDay, m_SelectedPowerPrizeDay);
			m_CheckLottoResultsCommand.OnComplete += HandleNewCardDataOnComplete;
			m_CheckLottoResultsCommand.Execute();
			AppContent.Instance.GenericLoader.ShowLoader("LOADING", null);
		}

		/// <summary>
		/// Visibility, icon color and highlight image are switched together so the icon matches the
		/// prompt's state.
		/// </summary>
		public void ShowHowItWorksPrompt(Boolean shouldShow)
		{
			m_Content.HowItWorksPrompt.SetActive(shouldShow);
			m_Content.InfoImg.color = shouldShow ? m_Content.SelectionColor : m_Content.DeselectedColor;
			m_Content.InfoSelectedImg.enabled = shouldShow;
		}

		public void ShowMatchKeyPrompt(Boolean shouldShow)
		{
			m_Content.MatchKeyPrompt.SetActive(shouldShow);
			m_Content.MatchKeyImg.color = shouldShow ? m_Content.SelectionColor : m_Content.DeselectedColor;
			m_Content.MatchKeySelectedImg.enabled = shouldShow;
		}

		/// <summary>
		/// Merges every payout dictionary into one lookup. Dictionary.Add throws if two entries
		/// share a key, and the indexers below throw if any of the six keys is missing. The columns
		/// are made in order Pick7, Pick8, Pick8Power, and only the last is flagged final.
		/// </summary>
		private void GenerateMatchKeyColumns()
		{
			LottoModeGamePlayVO dataVO = AppContent.Instance.AppData.GamePlayLottoMode;

			Dictionary<String, List<Int32>> partialWinDictionaryResult = new Dictionary<String, List<Int32>>();
			for(int i = 0; i < dataVO.PartialWinPayouts.Count; i++)
			{
				foreach(String key in dataVO.PartialWinPayouts[i].Keys)
				{
					partialWinDictionaryResult.Add(key, dataVO.PartialWinPayouts[i][key]);
				}
			}

			InitMatchKeyColumn(partialWinDictionaryResult["Pick7"], partialWinDictionaryResult["Pick7Cash"], "TOKEN AWARD", "CASH PAYOUT");
			InitMatchKeyColumn(partialWinDictionaryResult["Pick8"], partialWinDictionaryResult["Pick8Cash"], "TOKEN AWARD", "CASH PAYOUT");
			InitMatchKeyColumn(partialWinDictionaryResult["Pick8Power"], partialWinDictionaryResult["Pick8PowerCash"], "TOKEN BONUS", "CASH BONUS", true);
		}

		/// <summary>
		/// Clones the column template and hands it the lists, headers and parent transform through
		/// Init.
		/// </summary>
		private void InitMatchKeyColumn(List<Int32> tokenList, List<Int32> cashList, String tokenHeader, String cashHeader, Boolean isFinalColumn = false)
		{
			MatchKeyColumnLayout matchKeyColumn = GameObject.Instantiate(m_Content.MatchKeyColumnElement);
			matchKeyColumn.gameObject.SetActive(true);
			matchKeyColumn.Init(tokenList, cashList, m_Content.MatchKeyColumnsParent, tokenHeader, cashHeader, isFinalColumn);
		}

		#region Event Handlers

		/// <summary>
		/// Unsubscribes first so the completed command cannot call this again. Results are copied
		/// before Dispose, then the label and both pickers are updated to the selected dates and
		/// closed. Finally, cards are rebuilt and the current tab reopened.
		/// </summary>
		private void HandleNewCardDataOnComplete(object sender, EventArgs e)
		{
			m_CheckLottoResultsCommand.OnComplete -= HandleNewCardDataOnComplete;
			AppContent.Instance.GenericLoader.HideLoader();

			m_PowerPrizeDataVO = m_CheckLottoResultsCommand.PowerPrizeCardsDataVO;
			m_NonPowerPrizeDataVO = m_CheckLottoResultsCommand.NonPowerPrizeCardsDataVO;

			m_CheckLottoResultsCommand.Dispose();

			m_Content.DateLbl.text = m_SelectedNonPowerPrizeDay.ToString("yyyy MMMMM dd");

			m_Content.CalendarPrompt.SelectDate(m_SelectedNonPowerPrizeDay);
			m_Content.CalendarPrompt.UpdateCalendar(m_SelectedNonPowerPrizeDay);

			m_Content.DropdownPrompt.CheckSelection(m_SelectedPowerPrizeDay);

			HideCalendar();
			HideDropdown();

			InitAllCards();
			InitialSelection(true);
		}

		/// <summary>
		/// Unlike the other tabs, this also shows the draw-numbers panel. Its date label comes from
		/// the dropdown's week lookup for the selected draw day, not from the raw date.
		/// </summary>
		private void HandlePowerPrizeCardsBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			SetCardType(CardType.POWER_PRIZE);
			ResetAllCardLayouts();

			m_Content.PowerPrizeDrawingNumbersContainer.gameObject.SetActive(true);
			m_Content.DateLbl.text = m_Content.DropdownPrompt.GetPowerPrizeWeek(m_SelectedPowerPrizeDay).ToString("yyyy MMMMM dd");

			UpdateSelectedTab(m_Content.PowerPrizeCardsBtn);

			List<LottoCardDataVO> dataVOList = new List<LottoCardDataVO>();
			dataVOList.Add(m_PowerPrizeDataVO.DayTimePowerPrizeCards);
			dataVOList.Add(m_PowerPrizeDataVO.NightTimePowerPrizeCards);
			CheckActiveCards(dataVOList, m_Content.PowerPrizeCardContainer.gameObject);

			// Moves the scroll content back to its origin so each tab opens from the same spot.
			m_Content.ScrollViewContent.anchoredPosition = Vector2.zero;

			Vector2 contentSize = m_Content.PowerPrizeCardContainer.sizeDelta;
			contentSize.y += POWER_PRIZE_CONTENT_LAYOUT;
			m_Content.ScrollViewContent.sizeDelta = contentSize;

		}

		/// <summary>
		/// Shows the selected lotto date and the day/night lotto lists, and sizes scroll content as
		/// container height plus 266.
		/// </summary>
		private void HandleLottoCardsBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			SetCardType(CardType.LOTTO_CARD);
			ResetAllCardLayouts();

			m_Content.DateLbl.text = m_SelectedNonPowerPrizeDay.ToString("yyyy MMMMM dd");

			UpdateSelectedTab(m_Content.LottoCardsBtn);

			List<LottoCardDataVO> dataVOList = new List<LottoCardDataVO>();
			dataVOList.Add(m_NonPowerPrizeDataVO.DayTimeLottoCards);
			dataVOList.Add(m_NonPowerPrizeDataVO.NightTimeLottoCards);
			CheckActiveCards(dataVOList, m_Content.LottoCardContainer.gameObject);

			m_Content.ScrollViewContent.anchoredPosition = Vector2.zero;

			Vector2 contentSize = m_Content.LottoCardContainer.sizeDelta;
			contentSize.y += BASE_CONTENT_LAYOUT;
			m_Content.ScrollViewContent.sizeDelta = contentSize;
		}

		/// <summary>
		/// Same layout as the lotto tab, but it uses the VIP day and twilight lists and the VIP
		/// container.
		/// </summary>
		private void HandleVIPLottoCardsBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			SetCardType(CardType.VIP);
			ResetAllCardLayouts();

			m_Content.DateLbl.text = m_SelectedNonPowerPrizeDay.ToString("yyyy MMMMM dd");

			UpdateSelectedTab(m_Content.VIPLottoCardsBtn);

			List<LottoCardDataVO> dataVOList = new List<LottoCardDataVO>();
			dataVOList.Add(m_NonPowerPrizeDataVO.VIPDayTimeLottoCards);
			dataVOList.Add(m_NonPowerPrizeDataVO.VIPTwilightLottoCards);
			CheckActiveCards(dataVOList, m_Content.VIPLottoCardContainer.gameObject);

			m_Content.ScrollViewContent.anchoredPosition = Vector2.zero;

			Vector2 contentSize = m_Content.VIPLottoCardContainer.sizeDelta;
			contentSize.y += BASE_CONTENT_LAYOUT;
			m_Content.ScrollViewContent.sizeDelta = contentSize;
		}

		/// <summary>
		/// The power-prize tab picks from the dropdown; the lotto and VIP tabs pick from the
		/// calendar.
		/// </summary>
		private void HandleDateDropdownBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			if(m_CurrentCardType == CardType.POWER_PRIZE)
			{
				m_Content.DropdownPrompt.gameObject.SetActive(true);
			} else
			{
				m_Content.CalendarPrompt.gameObject.SetActive(true);
			}

		}

		private void HandleCloseCalendarBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			HideCalendar();
		}

		private void HandleCloseDropdownBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			HideDropdown();
		}

		/// <summary>
		/// Toggles the match key and closes how-it-works if open, so the two lower prompts never
		/// show together.
		/// </summary>
		private void HandleMatchKeyBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			m_IsMatchKeyPromptOpen = !m_IsMatchKeyPromptOpen;
			ShowMatchKeyPrompt(m_IsMatchKeyPromptOpen);

			if(m_IsHowItWorksPromptOpen)
			{
				m_IsHowItWorksPromptOpen = false;
				ShowHowItWorksPrompt(m_IsHowItWorksPromptOpen);
			}
		}

		/// <summary>
		/// Mirror of the match-key toggle: toggles how-it-works and closes the match key if open.
		/// </summary>
		private void HandleInfoBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			m_IsHowItWorksPromptOpen = !m_IsHowItWorksPromptOpen;
			ShowHowItWorksPrompt(m_IsHowItWorksPromptOpen);

			if(m_IsMatchKeyPromptOpen)
			{
				m_IsMatchKeyPromptOpen = false;
				ShowMatchKeyPrompt(m_IsMatchKeyPromptOpen);
			}
		}

		/// <summary>
		/// Handlers are removed before ClearSelf so no button can fire while the prompt is being
		/// torn down.
		/// </summary>
		private void HandleCloseBtnOnClick(System.Object sender, UGUIInteractionEventArgs e)
		{
			RemoveListeners();
			ClearSelf();
		}

		/// <summary>
		/// The lotto tab button is not subscribed here; InitialSelection attaches its handler
		/// through SetCardType before play-in ends.
		/// </summary>
		private void AddListeners()
		{
			m_Content.PowerPrizeCardsBtn.OnClick += HandlePowerPrizeCardsBtnOnClick;
			m_Content.VIPLottoCardsBtn.OnClick += HandleVIPLottoCardsBtnOnClick;

			m_Content.DateDropdownBtn.OnClick += HandleDateDropdownBtnOnClick;
			m_Content.MatchKeyBtn.OnClick += HandleMatchKeyBtnOnClick;

			m_Content.CloseCalendarBtn.OnClick += HandleCloseCalendarBtnOnClick;
			m_Content.CloseCalendarXBtn.OnClick += HandleCloseCalendarBtnOnClick;

			m_Content.CloseDropdownBtn.OnClick += HandleCloseDropdownBtnOnClick;
			m_Content.CloseDropdownXBtn.OnClick += HandleCloseDropdownBtnOnClick;

			m_Content.InfoBtn.OnClick += HandleInfoBtnOnClick;

			m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
		}

		private void RemoveListeners()
		{
			m_Content.PowerPrizeCardsBtn.OnClick -= HandlePowerPrizeCardsBtnOnClick;
			m_Content.LottoCardsBtn.OnClick -= HandleLottoCardsBtnOnClick;
			m_Content.VIPLottoCardsBtn.OnClick -= HandleVIPLottoCardsBtnOnClick;

			m_Content.DateDropdownBtn.OnClick -= HandleDateDropdownBtnOnClick;
			m_Content.MatchKeyBtn.OnClick -= HandleMatchKeyBtnOnClick;

			m_Content.CloseCalendarBtn.OnClick -= HandleCloseCalendarBtnOnClick;
			m_Content.CloseCalendarXBtn.OnClick -= HandleCloseCalendarBtnOnClick;

			m_Content.CloseDropdownBtn.OnClick -= HandleCloseDropdownBtnOnClick;
			m_Content.CloseDropdownXBtn.OnClick -= HandleCloseDropdownBtnOnClick;

			m_Content.InfoBtn.OnClick -= HandleInfoBtnOnClick;

			m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
		}
		#endregion

		/// <summary>
		/// Clear only empties the three lists; their GameObjects are not destroyed here. Fields are
		/// set to null before base cleanup.
		/// </summary>
		protected override void DisposeSelf ()
		{
			RemoveListeners();
			
			// Remove card Elements
			m_PowerPrizeLottoCards.Clear();
			m_LottoCards.Clear();
			m_VIPLottoCards.Clear();

			// Reset Fields
			m_Content = null;
			m_PowerPrizeDataVO = null;
			m_NonPowerPrizeDataVO = null;

			base.DisposeSelf ();
		}

	}
}
