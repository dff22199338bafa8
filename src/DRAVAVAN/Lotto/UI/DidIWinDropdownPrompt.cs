/*
 * Lists the four most recent draw dates for the configured PowerPrizeDrawDay, newest first, with
 * one DidIWinDropdownWeekElement per date. Init rolls the given start day forward to the draw
 * weekday, and UpdateDropdown then walks back one week per element. CheckSelection highlights the
 * element whose draw date covers a given date. Both rely on GetPowerPrizeWeek to round a date back
 * to a draw day.
 */
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI {
    public class DidIWinDropdownPrompt : KMonoBehaviour {
        #region TYPE VARIABLES

        [Header("RectTransforms")]
        [SerializeField] RectTransform DayElementParent = null;

        [Header("TextMeshProUGUIs")]
        [SerializeField] TextMeshProUGUI HeaderLbl = null;

        [Header("Copy Elements")]
        [SerializeField] DidIWinDropdownWeekElement WeekElement = null;

        DidIWinPromptController m_Controller;
        List<DidIWinDropdownWeekElement> m_WeekElements = new List<DidIWinDropdownWeekElement>();
        DateTime m_StartDate;
        DateTime m_PreviousDate;
        public DateTime SelectedWeek { get; private set; }
        #endregion // END TYPE VARIABLES

        #region INIT

        /// <summary>
        /// The passed day is moved forward by up to six days, so the first entry may be later than
        /// startDay.
        /// </summary>
        public void Init(DateTime startDay, DidIWinPromptController controller) {
            m_Controller = controller;
            for (int i = 0; i < 4; i++) {
                DidIWinDropdownWeekElement newDayElement = Instantiate(WeekElement);
                newDayElement.gameObject.SetActive(true);
                // Only the fourth and last element is flagged as final, which hides its divider.
                newDayElement.Init(DayElementParent, m_Controller, i == 3 ? true : false);
                m_WeekElements.Add(newDayElement);
            }

            // PowerPrizeDrawDay is compared with (int)DayOfWeek, where Sunday is 0, so it must be
            // in the range 0–6 or this loop never ends.
            while ((int)startDay.DayOfWeek != AppContent.Instance.AppData.Config.PowerPrizeDrawDay) {
                startDay = startDay.AddDays(1);
            }

            m_StartDate = startDay;
            m_PreviousDate = startDay;
            UpdateDropdown();
        }
        #endregion // END INIT
        #region UPDATE WEEKS
        /// <summary>
        /// Updates all four dropdown items to be the current week on launch.
        /// This will display dates for this and the three weeks previous
        /// </summary>
        public void UpdateDropdown() {
            m_PreviousDate = GetPowerPrizeWeek(m_StartDate);
            for (int i = 0; i < m_WeekElements.Count; i++) {
                DidIWinDropdownWeekElement weekElement = m_WeekElements[i];
                weekElement.UpdateDate(m_PreviousDate);
                // Stepping back one day and rounding down lands on the previous draw day, 7 days
                // earlier, so the four entries sit at the start date and then −7, −14 and −21
                // days.
                m_PreviousDate = m_PreviousDate.Subtract(TimeSpan.FromDays(1));
                m_PreviousDate = GetPowerPrizeWeek(m_PreviousDate);
            }
        }
        /// <summary>
        /// We need to go back to the drawing date when we get a week
        /// e.g. We select Wednesday for the draw day, but the week selected is Saturday without this function
        /// </summary>
        public DateTime GetPowerPrizeWeek(DateTime currentDate) {
            // Rounds back by at most six days, and a date already on the draw day is returned
            // unchanged. Example: with Wednesday (3) as the draw day, a Saturday input goes back
            // three days to Wednesday.
            while ((int)currentDate.DayOfWeek != AppContent.Instance.AppData.Config.PowerPrizeDrawDay) {
                currentDate = currentDate.AddDays(-1);
            }
            return currentDate;
        }
        #endregion // END UPDATE WEEKS

        /// <summary>
        /// Matches by month and day only; if no element matches, all elements are deselected.
        /// </summary>
        public void CheckSelection(DateTime currentDate) {
            var selectedPP = GetPowerPrizeWeek(currentDate);
            for (int i = 0; i < m_WeekElements.Count; i++) {
                var element = m_WeekElements[i];
                if (element.CurrentDate.Month == selectedPP.Month && element.CurrentDate.Day == selectedPP.Day) {
                    element.SelectDay();
                }
                else {
                    element.DeselectDay();
                }
            }
        }

        /// <summary>
        /// Drops the controller reference on disposal.
        /// </summary>
        protected override void DisposeSelf() {
            m_Controller = null;
            base.DisposeSelf();
        }
    }
}
