/*
 * Fills one results card for a lottery drawing from a CardDataVO. The card shows a header, the
 * draw date, the winning numbers, the player's picked numbers with matches highlighted, and either
 * a prize amount or a cash-award button. Init hides the templates, builds the card once and then
 * hooks up the cash button. Payout lists come from AppContent's PartialWinPayouts and are indexed
 * by match count; once the match count reaches the first index with a positive cash entry, the
 * cash button replaces the amount. The cash button opens a dialog whose OK opens the configured
 * cash info URL.
 */
using Altetia.Core;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI {
    public class LottoCardElement : AbstractLottoCardElement {
        #region TYPE VARIABLES
        #region TRANSFORMS
        [Header("Transforms")]
        [SerializeField] Transform DrawingNumbersParent = null;
        [SerializeField] Transform DayTimeNumbersParent = null;
        #endregion // END TRANSFORMS 

        #region GAME OBJECTS
        [Header("GameObjects")]
        [SerializeField] GameObject DayTimeIcon = null;
        [SerializeField] GameObject NightTimeIcon = null;
        [SerializeField] GameObject AwardContainer = null;
        #endregion // END GAME OBJECTS 

        #region TEXTMESHPRO
        [Header("TextMeshProUGUIs")]
        [SerializeField] TextMeshProUGUI HeaderLbl = null;

        [SerializeField] TextMeshProUGUI DrawingHeaderLbl = null;
        [SerializeField] TextMeshProUGUI DrawingDateLbl = null;

        [Header("Entry")]
        [SerializeField] TextMeshProUGUI DayTimeDidNotPlay = null;
        [SerializeField] TextMeshProUGUI DayTimeAwardLbl = null;
        #endregion // END TEXTMESHPRO 

        #region BUTTONS
        [Header("Cash Buttons")]
        [SerializeField] BaseLottoUGUIButton DayTimeCashAwardBtn = null;
        #endregion // END BUTTONS

        #region PREFAB
        [Header("Prefab Elements")]
        [SerializeField] LottoCardNumberElement NumbersDataElements = null;
        [SerializeField] LottoCardPickedNumberElement DayPickedNumbersElement = null;
        #endregion // END PREFAB

        /// <summary>
        /// Count of picked numbers that appear among the winning numbers. It is accumulated in
        /// CreateCard and never reset, so Init should run once.
        /// </summary>
        int m_MatchingNumbers;
        CardDataVO m_DataVO;
        bool m_IsDayTime;
        #endregion // END TYPE VARIABLES

        #region INIT
        public void Init(object dataVO, Transform parent, bool isDayTime) {
            // Throws InvalidCastException if dataVO is not a CardDataVO.
            m_DataVO = (CardDataVO)dataVO;
            m_IsDayTime = isDayTime;
            SetParent(parent);
            SetupInitialStates();

            HeaderLbl.text = m_DataVO.VanityName;

            // CardDate is read as DateTime ticks and shown in the culture's short date format.
            var time = new System.DateTime(m_DataVO.CardDate);
            DrawingDateLbl.text = time.ToShortDateString();

            CreateCard();
            AddListeners();
        }

        void SetParent(Transform parent) {
            transform.SetParent(parent);
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }

        void SetupInitialStates() {
            // The number prefabs are templates in the hierarchy: they are hidden here, and
            // CreateCard clones them and activates each clone.
            NumbersDataElements.gameObject.SetActive(false);
            DayPickedNumbersElement.gameObject.SetActive(false);
            DayTimeCashAwardBtn.gameObject.SetActive(false);
            DayTimeDidNotPlay.gameObject.SetActive(false);
            AwardContainer.SetActive(false);
            DayTimeIcon.SetActive(m_IsDayTime);
            NightTimeIcon.SetActive(!m_IsDayTime);
        }
            
        void CreateCard() {
            if(m_DataVO != null) {  
                //populate drawing numbers
                for (int i = 0; i < m_DataVO.WinningNumbers.Count; i++) {
                    string numberToPlace = m_DataVO.WinningNumbers[i].ToString();
                    var numberData = Instantiate(NumbersDataElements);
                    numberData.gameObject.SetActive(true);
                    numberData.Init(numberToPlace, DrawingNumbersParent);                   
                }
                // populate daytime numbers
                
                if (m_DataVO.CardEntries.Count > 0) {
                    // Only the first entry is shown, and an entry with no picked numbers counts as
                    // not played, just like having no entries at all.
                    if(m_DataVO.CardEntries[0].YourNumbers.Count <= 0) {
                        DayTimeDidNotPlay.gameObject.SetActive(true);
                    }
                    for (int i = 0; i < m_DataVO.CardEntries[0].YourNumbers.Count; i++) {
                        var pickedNumberData = Instantiate(DayPickedNumbersElement);
                        pickedNumberData.gameObject.SetActive(true);
                        // A pick is a match if it appears anywhere in WinningNumbers, and each
                        // match adds one to m_MatchingNumbers.
                        bool match = m_DataVO.WinningNumbers.Contains(m_DataVO.CardEntries[0].YourNumbers[i]);
                        pickedNumberData.Init(m_DataVO.CardEntries[0].YourNumbers[i].ToString(), DayTimeNumbersParent, match);
                        if (match) {
                            m_MatchingNumbers++;
                        }
                    }
                }
                else {
                    DayTimeDidNotPlay.gameObject.SetActive(true);
                }
                // if matches all numbers, cash, else, Award Amount
                var awards = AppContent.Instance.AppData.GamePlayLottoMode.PartialWinPayouts;
                // PartialWinPayouts is a list of dictionaries merged into one. A key repeated
                // across them makes Add throw, and a missing key throws KeyNotFoundException when
                // it is looked up below.
                var combinedPartialWinPayouts = new Dictionary<string, List<int>>();
                for (int i = 0; i < awards.Count; i++) {
                    foreach(string dic in awards[i].Keys) {
                        combinedPartialWinPayouts.Add(dic, awards[i][dic]);
                    }
                }                
                var pick8CashList = combinedPartialWinPayouts["Pick8Cash"];
                // The threshold is the first match count whose cash entry is positive, or 8 if
                // there is none. Example: a Pick8Cash list of 0,0,0,0,0,0,0,1,1 gives 7, so 7 or 8
                // matches show the cash button.
                int pick8Cash = 8;
                for (int i = 0; i < pick8CashList.Count; i++) {
                    if(pick8CashList[i] > 0) {
                        pick8Cash = i;
                        break;
                    }
                }
                var pick7CashList = combinedPartialWinPayouts["Pick7Cash"];
                // This also defaults to 8, so a 7-pick card whose Pick7Cash list has no positive
                // entry can never reach cash and always shows an amount.
                int pick7Cash = 8;
                for (int i = 0; i < pick7CashList.Count; i++) {
                    if (pick7CashList[i] > 0) {
                        pick7Cash = i;
                        break;
                    }
                }
                if (m_DataVO.NumbersToPick == 8) {
                    if (m_MatchingNumbers >= pick8Cash) {
                        DayTimeCashAwardBtn.gameObject.SetActive(true);
                    }
                    else {
                        AwardContainer.SetActive(true);
                        // Amount for exactly this match count, formatted N0 with thousands
                        // separators. The Pick8 list needs at least as many entries as the
                        // threshold for this lookup to stay in range.
                        DayTimeAwardLbl.text = combinedPartialWinPayouts["Pick8"][m_MatchingNumbers].ToString("N0");
                    }
                }
                else if(m_DataVO.NumbersToPick == 7) {
                    if (m_MatchingNumbers >= pick7Cash) {
                        DayTimeCashAwardBtn.gameObject.SetActive(true);
                    }
                    else {
                        AwardContainer.SetActive(true);
                        DayTimeAwardLbl.text = combinedPartialWinPayouts["Pick7"][m_MatchingNumbers].ToString("N0");
                    }
                }
                else {
                    // Any other pick count shows an award of 0.
                    AwardContainer.SetActive(true);
                    DayTimeAwardLbl.text = "0";
                }
            }           
        }
        #endregion // END INIT

        #region BUTTONS 
        #region CASH BUTTON ACTIONS
        void HandleCashAwardBtnOnClick(object sender, UGUIInteractionEventArgs e) {
            // In the dialog, OK opens the cash info URL, and Cancel has no action of its own.
            var cashContent = GenericErrorDataVO.Create()
                    .AddHeader("CP_CASH_INFO_HEADER", true)
                    .AddMessage("CP_CASH_INFO_BODY", true)
                    .AddButton("CP_CASH_INFO_BTN_OK", HandleCashInfoOk, true, true)
                    .AddButton("CP_CASH_INFO_BTN_CANCEL", HandleCashInfoCancel, true, true);
            
            AppContent.Instance.ShowGenericError(cashContent, null); 
        }

        void HandleCashInfoCancel () {

        }

        void HandleCashInfoOk () {
            Application.OpenURL(AppContent.Instance.AppData.Config.CashInfoUrl);
        }
        #endregion // END CASH BUTTON ACTIONS
        #endregion // END BUTTONS 

        #region LISTENERS 
        void AddListeners () {
            DayTimeCashAwardBtn.OnClick += HandleCashAwardBtnOnClick;
        }

        void RemoveListeners () {
            DayTimeCashAwardBtn.OnClick -= HandleCashAwardBtnOnClick;
        }
        #endregion // END LISTENERS

        #region DISPOSE
        protected override void DisposeSelf () {

            // Releases the card data reference before base disposal.
            m_DataVO = null;

            base.DisposeSelf();
        }
        #endregion // END DISPOSE
    }
}
