/*
 * Represents one cell of the did-I-win calendar grid, created and laid out by
 * DidIWinCalendarPrompt. The prompt assigns the cell's date and then one of three looks (selected,
 * active or inactive), or blanks the cell as padding. Clicks go back to DidIWinPromptController:
 * clicking the selected day hides the calendar, and clicking another active day sends that day's
 * date.
 */
using Altetia.Core;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI {
    public class DidIWinCalendarDayElement : KMonoBehaviour {
        #region TYPE VARIABLES
        [SerializeField] Image Background = null;

        [SerializeField] TextMeshProUGUI DayLbl = null;

        [Header("Buttons")]
        [SerializeField] public BaseLottoUGUIButton DayButton = null;
        /// <summary>
        /// Its interactable flag is the clickability gate read by the click handler, while
        /// DayButton is what raises the click event.
        /// </summary>
        [SerializeField] Button DayBtnBasic = null;

        [Header("Colors")]
        [SerializeField] Color InactiveDayColor = new Color();
        [SerializeField] Color ActiveDayColor = new Color();
        [SerializeField] Color SelectedDayColor = new Color();

        public bool IsSelected { get { return m_IsSelected; } }
        public DateTime CurrentDate { get { return m_CurrentDate; } }
        bool m_IsSelected;
        DateTime m_CurrentDate;
        DidIWinPromptController m_Controller;
        #endregion // END TYPE VARIABLES

        #region INIT
        /// <summary>
        /// Call once per instance, because each call adds another OnClick subscription. After
        /// reparenting, local scale, position and sizeDelta are reset under the grid parent, and
        /// the cell starts blank.
        /// </summary>
        public void Init(Transform parent, DidIWinPromptController controller) {
            m_Controller = controller;
            transform.SetParent(parent);
            transform.localScale = Vector3.one;
            transform.localPosition = Vector3.zero;
            GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            DayButton.OnClick += HandleDayButtonOnClick;

            DisableElement();
        }

        /// <summary>
        /// Shows the button and the day number only; the caller must then apply SelectDay,
        /// DeselectDay or InactiveDay to set colour and clickability.
        /// </summary>
        public void UpdateDate(DateTime currentDate) {
            m_CurrentDate = currentDate;
            DayButton.gameObject.SetActive(true);
            DayLbl.text = m_CurrentDate.Day.ToString();
        }

        /// <summary>
        /// Used for padding cells outside the month: empty label, hidden button, white background
        /// and not interactable. m_IsSelected is left as it was.
        /// </summary>
        public void DisableElement() {
            Background.color = Color.white;
            DayLbl.text = string.Empty;
            DayButton.gameObject.SetActive(false);
            DayBtnBasic.interactable = false;
        }

        #region CALENDAR STATES

        public void SelectDay() {
            m_IsSelected = true;
            Background.color = SelectedDayColor;
            DayBtnBasic.interactable = true;
        }

        public void DeselectDay() {
            m_IsSelected = false;
            Background.color = ActiveDayColor;
            DayBtnBasic.interactable = true;
        }

        /// <summary>
        /// Days outside the selectable window are shown, but the click handler ignores them.
        /// </summary>
        public void InactiveDay() {
            m_IsSelected = false;
            Background.color = InactiveDayColor;
            DayBtnBasic.interactable = false;
        }
        #endregion // END CALENDAR STATES
        #endregion // END INIT

        #region BUTTON EVENTS
        void HandleDayButtonOnClick(object sender, UGUIInteractionEventArgs e) {
            // Ignores clicks on inactive or blanked cells, whose basic button is non-interactable.
            if (!DayBtnBasic.interactable) {
                return;
            }
            // Clicking the already selected day just closes the calendar instead of resending the
            // same date.
            if (m_IsSelected) {
                m_Controller.HideCalendar();
            }
            else {
                m_Controller.UpdateNonPowerPrizeSelectedDate(m_CurrentDate);
            }
        }
        #endregion // END BUTTON EVENTS
    }
}
