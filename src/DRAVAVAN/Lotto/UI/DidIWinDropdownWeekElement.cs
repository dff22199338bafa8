/*
 * One row of the draw-date dropdown. It shows a draw date in the culture's long date format and
 * reports clicks to DidIWinPromptController. DidIWinDropdownPrompt sets the row's date and drives
 * its selected flag, which changes only the label colour.
 */
using Altetia.Core;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI {
    public class DidIWinDropdownWeekElement : KMonoBehaviour {
        #region TYPE VARIABLES

        [Header("TextMeshProUGUI")]
        [SerializeField] TextMeshProUGUI DateLbl = null;

        [Header("Buttons")]
        [SerializeField] public BaseLottoUGUIButton WeekBtn = null;

        [Header("Colors")]
        [SerializeField] Color SelectedColor = new Color();
        [SerializeField] Color DeselectedColor = new Color();

        [Header("Images")]
        [SerializeField] Image Divider = null;

        public bool IsSelected { get { return m_IsSelected; } }
        public DateTime CurrentDate { get { return m_CurrentDate; } }
        bool m_IsSelected;
        DateTime m_CurrentDate;
        DidIWinPromptController m_Controller;
        #endregion // END TYPE VARIABLES

        #region INIT
        /// <summary>
        /// Set itself to be the child of the dropdown and well initialise variables and
        /// sorting values.
        /// </summary>
        public void Init(Transform parent, DidIWinPromptController controller, bool isFinalElement) {
            m_Controller = controller;
            transform.SetParent(parent);
            transform.localScale = Vector3.one;
            transform.localPosition = Vector3.zero;
            GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            // The divider is hidden on the last row so that no separator follows it.
            Divider.enabled = !isFinalElement;
            // Rows start deselected; the prompt's CheckSelection selects one later.
            DeselectDay();
            // Subscribed once per Init call, so calling Init twice adds the handler twice.
            WeekBtn.OnClick += HandleWeekBtnOnClick;
        }

        public void UpdateDate(DateTime currentDate) {
            m_CurrentDate = currentDate;
            DateLbl.text = m_CurrentDate.ToLongDateString();
        }

        private void HandleWeekBtnOnClick(object sender, UGUIInteractionEventArgs e) {
            // Clicking the highlighted row closes the dropdown; clicking any other row sends its
            // date to the controller.
            if (m_IsSelected) {
                m_Controller.HideDropdown();
            }
            else {
                m_Controller.UpdatePowerPrizeSelectedDate(m_CurrentDate);
            }
        }
        #endregion // END INIT
        #region CALENDAR STATES
        /// <summary>
        /// Only the flag and the label colour change; nothing is disabled, so every row stays
        /// clickable.
        /// </summary>
        public void SelectDay() {
            m_IsSelected = true;
            DateLbl.color = SelectedColor;
        }

        public void DeselectDay() {
            m_IsSelected = false;
            DateLbl.color = DeselectedColor;
        }
        #endregion // END CALENDAR STATES
    }
}
