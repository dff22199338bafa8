/*
 * Builds the results card for one drawing with up to four entries: a regular and a bonus play for
 * day time and for night time. Init reads the power number from the day data, parents and resets
 * the card, then runs CreateCard. CreateCard clones one number element per pick, counts matches
 * and checks the power number, then InitAwards turns each count into a cash button or an award
 * label using the partial payout tables. The four cash buttons share one popup handler. The day
 * data is required, because Init reads its name and date without a check.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using System;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI 
{
	public class LottoCardPowerPrizeElement : AbstractLottoCardElement 
	{
		#region Inspector properties	
		[Header("Transforms")]
		[SerializeField]
		private Transform DrawingNumbersParent;
		
		[SerializeField]
		private Transform DayTimeNumbersParent;
		[SerializeField]
		private Transform BonusDayTimeNumbersParent;
		
		[SerializeField]
		private Transform NightTimeNumbersParent;
		[SerializeField]
		private Transform BonusNightTimeNumbersParent;
		
		[Header("TextMeshProUGUIs")]
		[SerializeField]
		private TextMeshProUGUI HeaderLbl;
		[SerializeField]
		private TextMeshProUGUI DrawingDateLbl;
		
		[SerializeField]
		private TextMeshProUGUI TimeOfDayChangeLbl;
		
		[Header("Day Time")]
		[SerializeField]
		private TextMeshProUGUI DayTimeDidNotPlay;
		[SerializeField]
		private TextMeshProUGUI DayTimeAwardLbl;
		[SerializeField]
		private GameObject DayTimeAwardContainer;
		[SerializeField]
		private LottoCardPickedNumberElement DayTimePowerNumber;
		
		[Header("Night Time")]
		[SerializeField]
		private TextMeshProUGUI NightTimeDidNotPlay;
		[SerializeField]
		private TextMeshProUGUI NightTimeAwardLbl;
		[SerializeField]
		private GameObject NightTimeAwardContainer;
		[SerializeField]
		private LottoCardPickedNumberElement NightTimePowerNumber;
		
		[Header("Cash Buttons")]
		[SerializeField]
		private BaseLottoUGUIButton DayTimeCashAwardBtn;
		[SerializeField]
		private BaseLottoUGUIButton NightTimeCashAwardBtn;
		
		[Header("BONUS Day Time")]
		[SerializeField]
		private TextMeshProUGUI BonusDayTimeDidNotPlay;
		[SerializeField]
		private TextMeshProUGUI BonusDayTimeAwardLbl;
		[SerializeField]
		private GameObject BonusDayTimeAwardContainer;
		[SerializeField]
		private LottoCardPickedNumberElement BonusDayTimePowerNumber;
		
		[Header("BONUS Night Time")]
		[SerializeField]
		private TextMeshProUGUI BonusNightTimeDidNotPlay;
		[SerializeField]
		private TextMeshProUGUI BonusNightTimeAwardLbl;
		[SerializeField]
		private GameObject BonusNightTimeAwardContainer;
		[SerializeField]
		private LottoCardPickedNumberElement BonusNightTimePowerNumber;
		
		[Header("BONUS Cash Buttons")]
		[SerializeField]
		private BaseLottoUGUIButton BonusDayTimeCashAwardBtn;
		[SerializeField]
		private BaseLottoUGUIButton BonusNightTimeCashAwardBtn;
		
		[Header("Prefab Elements")]
		[SerializeField]
		private LottoCardPickedNumberElement PickedNumbersElement;
		#endregion Inspector properties
		
		#region Private Properties
		private CardDataVO m_DayTimeDataVO;
		private CardDataVO m_NightTimeDataVO;
		/// <summary>
		/// Taken from the day data only but compared against day and night entries. It stays 0 when
		/// the day data has no secondary numbers.
		/// </summary>
		private int m_PowerNumber;
		/// <summary>
		/// Match counts start at 0 and grow through ref in InitCardEntry, so running Init again on
		/// the same instance adds to the earlier counts.
		/// </summary>
		private int m_DayTimeMatchingNumbers;
		private int m_BonusDayTimeMatchingNumbers;
		private int m_NightTimeMatchingNumbers;
		private int m_BonusNightTimeMatchingNumbers;
		private bool m_IsDayTimePowerNumberMatch;
		private bool m_IsBonusDayTimePowerNumberMatch;
		private bool m_IsNightTimePowerNumberMatch;
		private bool m_IsBonusNightTimePowerNumberMatch;
		#endregion Private Properties
		
		/// <summary>
		/// Init the specified day time and night time data and parent.
		/// </summary>
		/// <param name="dayTimeDataVO">Day time data.</param>
		/// <param name="nightTimeDataVO">Night time data.</param>
		/// <param name="parent">Parent.</param>
		public void Init(object dayTimeDataVO, object nightTimeDataVO, Transform parent)
		{
			// Casting a different type throws InvalidCastException, while null passes through.
			m_DayTimeDataVO = (CardDataVO)dayTimeDataVO;
			m_NightTimeDataVO = (CardDataVO)nightTimeDataVO;

			if (m_DayTimeDataVO != null) {
				if (m_DayTimeDataVO.SecondaryWinningNumbers.Count > 0) {
					m_PowerNumber = m_DayTimeDataVO.SecondaryWinningNumbers [0];
				} else {
					// With no power number these slots are hidden. InitCardEntry can still show
					// one for an entry with secondary numbers, comparing it against 0.
					DayTimePowerNumber.gameObject.SetActive(false);
					BonusDayTimePowerNumber.gameObject.SetActive(false);
					NightTimePowerNumber.gameObject.SetActive(false);
					BonusNightTimePowerNumber.gameObject.SetActive(false);
				}
			}

			SetParent(parent);
			// The day record is read here without the null check above, so a null day record
			// throws.
			HeaderLbl.text = m_DayTimeDataVO.VanityName;
			// CardDate is taken as DateTime ticks, and only the date part is shown, in the current
			// culture's short format.
			DateTime drawingDate = new DateTime(m_DayTimeDataVO.CardDate);
			DrawingDateLbl.text = drawingDate.ToShortDateString();
			// Resetting visibility has to come before CreateCard, which turns on only the parts
			// that apply.
			SetupInitialStates();
			CreateCard();
			AddListeners();
		}
		
		private void SetParent(Transform parent)
		{
			this.transform.SetParent(parent);
			this.transform.localPosition = Vector3.zero;
			this.transform.localScale = Vector3.one;
			// A zero sizeDelta makes the RectTransform exactly fill the area its anchors span in
			// the new parent.
			this.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		}
		
		private void SetupInitialStates()
		{
			PickedNumbersElement.gameObject.SetActive(false);
			DayTimeCashAwardBtn.gameObject.SetActive(false);
			BonusDayTimeCashAwardBtn.gameObject.SetActive(false);
			NightTimeCashAwardBtn.gameObject.SetActive(false);
			BonusNightTimeCashAwardBtn.gameObject.SetActive(false);

			DayTimeDidNotPlay.gameObject.SetActive(false);
			BonusDayTimeDidNotPlay.gameObject.SetActive(false);
			NightTimeDidNotPlay.gameObject.SetActive(false);
			BonusNightTimeDidNotPlay.gameObject.SetActive(false);

			DayTimeAwardContainer.SetActive(false);
			BonusDayTimeAwardContainer.SetActive(false);
			NightTimeAwardContainer.SetActive(false);
			BonusNightTimeAwardContainer.SetActive(false);
			
			DayTimePowerNumber.gameObject.SetActive(false);
			BonusDayTimePowerNumber.gameObject.SetActive(false);
			NightTimePowerNumber.gameObject.SetActive(false);
			BonusNightTimePowerNumber.gameObject.SetActive(false);
		}
		
		private void CreateCard()
		{
			//for day time
			if (m_DayTimeDataVO != null) {
				//for regular play
				if (m_DayTimeDataVO.CardEntries.Count > 0) {
					// Entry 0 is the regular play and entry 1 the bonus play. Each call writes its
					// match count and power match into the fields passed by ref.
					InitCardEntry(m_DayTimeDataVO.CardEntries[0], m_DayTimeDataVO.WinningNumbers, DayTimeDidNotPlay.gameObject, DayTimeNumbersParent, DayTimePowerNumber, ref m_DayTimeMatchingNumbers, ref m_IsDayTimePowerNumberMatch);
				} else {
					DayTimeDidNotPlay.gameObject.SetActive(true);
				}

				//for additional play
				if (m_DayTimeDataVO.CardEntries.Count > 1) {
					InitCardEntry(m_DayTimeDataVO.CardEntries[1], m_DayTimeDataVO.WinningNumbers, BonusDayTimeDidNotPlay.gameObject, BonusDayTimeNumbersParent, BonusDayTimePowerNumber, ref m_BonusDayTimeMatchingNumbers, ref m_IsBonusDayTimePowerNumberMatch);
				} else {
					BonusDayTimeDidNotPlay.gameObject.SetActive(true);
				}
			}

			//for night time
			if (m_NightTimeDataVO != null) {
				//for regular play
				if (m_NightTimeDataVO.CardEntries.Count > 0) {
					InitCardEntry(m_NightTimeDataVO.CardEntries[0], m_NightTimeDataVO.WinningNumbers, NightTimeDidNotPlay.gameObject, NightTimeNumbersParent, NightTimePowerNumber, ref m_NightTimeMatchingNumbers, ref m_IsNightTimePowerNumberMatch);
				} else {
					NightTimeDidNotPlay.gameObject.SetActive(true);
				}

				//for additional play
				if (m_NightTimeDataVO.CardEntries.Count > 1) {
					InitCardEntry(m_NightTimeDataVO.CardEntries[1], m_NightTimeDataVO.WinningNumbers, BonusNightTimeDidNotPlay.gameObject, BonusNightTimeNumbersParent, BonusNightTimePowerNumber, ref m_BonusNightTimeMatchingNumbers, ref m_IsBonusNightTimePowerNumberMatch);
				} else {
					BonusNightTimeDidNotPlay.gameObject.SetActive(true);
				}
			}

			//create winPayouts dictionary
			List<Dictionary<string, List<int>>> awards = AppContent.Instance.AppData.GamePlayLottoMode.PartialWinPayouts;
			Dictionary<string, List<int>> winPayouts = new Dictionary<string, List<int>>();
			for (int i = 0; i < awards.Count; i++) {
				foreach (string key in awards[i].Keys) {
					winPayouts.Add(key, awards[i][key]);
				}
			}

			//for day time
			if (m_DayTimeDataVO.CardEntries.Count > 0) {
				InitAwards(winPayouts, DayTimeCashAwardBtn.gameObject, DayTimeAwardContainer, m_DayTimeMatchingNumbers, m_IsDayTimePowerNumberMatch, ref DayTimeAwardLbl);
			}

			//for bonus day time
			if (m_DayTimeDataVO.CardEntries.Count > 1) {
				InitAwards(winPayouts, BonusDayTimeCashAwardBtn.gameObject, BonusDayTimeAwardContainer, m_BonusDayTimeMatchingNumbers, m_IsBonusDayTimePowerNumberMatch, ref BonusDayTimeAwardLbl);
			}

			//for night time
			if (m_NightTimeDataVO != null && m_NightTimeDataVO.CardEntries.Count > 0) {
				InitAwards(winPayouts, NightTimeCashAwardBtn.gameObject, NightTimeAwardContainer, m_NightTimeMatchingNumbers, m_IsNightTimePowerNumberMatch, ref NightTimeAwardLbl);
			}

			//for bonus night time
			if (m_NightTimeDataVO != null && m_NightTimeDataVO.CardEntries.Count > 1) {
				InitAwards(winPayouts, BonusNightTimeCashAwardBtn.gameObject, BonusNightTimeAwardContainer, m_BonusNightTimeMatchingNumbers, m_IsBonusNightTimePowerNumberMatch, ref BonusNightTimeAwardLbl);
			}
		}

		private void InitAwards(Dictionary<string, List<int>> winPayouts, GameObject cashButton, GameObject awardContainer, int matchingNumbers, bool isPowerNumberMatch, ref TextMeshProUGUI awardLbl)
		{
			// The threshold is the first match count with a nonzero Pick8PowerCash payout.
			// Example: [0,0,0,0,0,0,0,10,20] gives 7, and with no nonzero entry it stays 8.
			List<int> pick8PowerCash = winPayouts["Pick8PowerCash"];
			Int32 minimumCashPayout = 8;
			for(int i = 0; i < pick8PowerCash.Count; i++) {
				if (pick8PowerCash[i] > 0) {
					minimumCashPayout = i;
					break;
				}
			}

			// From the threshold up the cash button shows. Below it the label sums the Pick8 and
			// Pick8Power payouts for the count, with the power part only when the power number
			// matched. Example: 3 matches, Pick8[3]=50 and Pick8Power[3]=25 give "75", or "50"
			// with no power match.
			if (matchingNumbers >= minimumCashPayout) {
				cashButton.SetActive(true);
			}
			else {
				awardContainer.SetActive(true);
				// The match count indexes both lists directly, so each needs an entry for every
				// count below the threshold.
				Int32 matchingNumber = winPayouts["Pick8"][matchingNumbers];
				Int32 matchingPowerNumber = winPayouts["Pick8Power"][matchingNumbers];
				if (!isPowerNumberMatch) {
					matchingPowerNumber = 0;
				}
				awardLbl.text = (matchingNumber + matchingPowerNumber).ToString("N0");
			}
		}
		
		private void InitCardEntry(CardEntryDataVO cardEntry, List<int> winningNumbers, GameObject didNotPlay, Transform parent, LottoCardPickedNumberElement powerNumber, ref Int32 matchingNumber, ref Boolean isPowerNumberMatch)
		{
			// An entry with no picks shows its did-not-play label, but CreateCard still works out
			// its award from zero matches.
			if (cardEntry.YourNumbers.Count <= 0) {
				didNotPlay.SetActive(true);
			}

			for(int i = 0; i < cardEntry.YourNumbers.Count; i++) {
				LottoCardPickedNumberElement element = GameObject.Instantiate(PickedNumbersElement) as LottoCardPickedNumberElement;
				element.gameObject.SetActive(true);
				// A pick matches if it appears anywhere in the winning numbers, so order does not
				// matter and a repeated pick counts each time.
				Boolean isMatch = winningNumbers.Contains(cardEntry.YourNumbers[i]);
				element.Init(cardEntry.YourNumbers[i].ToString(), parent, isMatch);
				if (isMatch) {
					matchingNumber += 1;
				}
			}

			if (cardEntry.YourSecondaryNumbers.Count > 0) {
				// Only the first secondary number is compared with m_PowerNumber.
				isPowerNumberMatch = cardEntry.YourSecondaryNumbers[0] == m_PowerNumber;
				powerNumber.Init(cardEntry.YourSecondaryNumbers[0].ToString(), null, isPowerNumberMatch);
				powerNumber.gameObject.SetActive(true);
			}
		}
		
		/// <summary>
		/// All four cash buttons route here and show the same popup, whichever one was clicked.
		/// </summary>
		private void HandleCashAwardBtnOnClick(object sender, Altetia.UGUI.Controls.UGUIInteractionEventArgs e)
		{
			//add the cashInfo popup
			AppContent.Instance.ShowGenericError(
				GenericErrorDataVO.Create()
				.AddHeader("CP_CASH_INFO_HEADER", true)
				.AddMessage("CP_CASH_INFO_BODY", true)
				.AddButton("CP_CASH_INFO_BTN_OK", HandleCashInfoOk, true)
				.AddButton("CP_CASH_INFO_BTN_CANCEL", HandleCashInfoCancel, true));
		}

		private void HandleCashInfoCancel()
		{
			return;
		}

		private void HandleCashInfoOk()
		{
			// The OK button opens the configured cash info URL outside the app.
			Application.OpenURL(AppContent.Instance.AppData.Config.CashInfoUrl);
		}
		
		private void AddListeners()
		{
			DayTimeCashAwardBtn.OnClick += HandleCashAwardBtnOnClick;
			BonusDayTimeCashAwardBtn.OnClick += HandleCashAwardBtnOnClick;
			NightTimeCashAwardBtn.OnClick += HandleCashAwardBtnOnClick;
			BonusNightTimeCashAwardBtn.OnClick += HandleCashAwardBtnOnClick;
		}
		
		private void RemoveListeners()
		{
			DayTimeCashAwardBtn.OnClick -= HandleCashAwardBtnOnClick;
			BonusDayTimeCashAwardBtn.OnClick -= HandleCashAwardBtnOnClick;
			NightTimeCashAwardBtn.OnClick -= HandleCashAwardBtnOnClick;
			BonusNightTimeCashAwardBtn.OnClick -= HandleCashAwardBtnOnClick;
		}
		
		protected override void DisposeSelf()
		{
			// Clears both card records, while match counts and m_PowerNumber keep their values.
			m_DayTimeDataVO = null;
			m_NightTimeDataVO = null;
			base.DisposeSelf();
		}
	}
}
