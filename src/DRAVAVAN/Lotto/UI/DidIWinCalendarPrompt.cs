/*
 * Builds a month-view calendar for picking a past draw date. Init clones the DayElement template
 * 42 times (six rows of seven) into the grid, records the start date, draws its month and hooks up
 * the arrow buttons. UpdateCalendar refills every cell for a given month and decides which arrow
 * shows, so browsing is limited to the start month and the month before it. Day clicks are handled
 * by each cell through DidIWinPromptController, not here.
 */
using Altetia.Core;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI {
    public class DidIWinCalendarPrompt : KMonoBehaviour {
        #region TYPE VARIABLES

        [Header("RectTransforms")]
        [SerializeField] RectTransform DayElementParent = null;

        [Header("TextMeshProUGUIs")]
        [SerializeField] TextMeshProUGUI MonthLbl = null;

        [Header("Buttons")]
        [SerializeField] BaseLottoUGUIButton LeftArrowBtn = null;
        [SerializeField] BaseLottoUGUIButton RightArrowBtn = null;

        [Header("Copy Elements")]
        [SerializeField] DidIWinCalendarDayElement DayElement = null;

        DidIWinPromptController m_Controller;
        /// <summary>
        /// Fixed pool of 42 cells, reused for every month and never rebuilt after Init.
        /// </summary>
        List<DidIWinCalendarDayElement> m_DayElements = new List<DidIWinCalendarDayElement>();
        DateTime m_StartDate;
        DateTime m_SelectedDay;
        /// <summary>
        /// The month on screen; its day part is kept so the arrow handlers can carry it over.
        /// </summary>
        DateTime m_ActiveMonth;
        #endregion // END TYPE VARIABLES

        #region INIT
        public void Init(DateTime startDay, DidIWinPromptController controller) {
            m_Controller = controller;

            // 42 cells cover the worst case: a 31-day month starting on Saturday needs 6 + 31 = 37
            // cells, which fits in six rows.
            for (int i = 0; i < 42; i++) {
                DidIWinCalendarDayElement newDayElement = Instantiate(DayElement);
                newDayElement.gameObject.SetActive(true);
                newDayElement.Init(DayElementParent, m_Controller);
                m_DayElements.Add(newDayElement);
            }
            m_StartDate = startDay;
            m_SelectedDay = startDay;
            // The first draw happens before the listeners are attached, and the start day shows as
            // selected because m_SelectedDay was just set to it.
            UpdateCalendar(startDay);
            AddListeners();
        }

        #region UPDATING CALENDAR
        /// <summary>
        /// Marks this date as the initially selected date.
        /// </summary>
        public void SelectDate(DateTime selectedDay) {
            // Only stores the date; it takes effect on the next UpdateCalendar call.
            m_SelectedDay = selectedDay;
        }

        /// <summary>
        /// Create the calendar UI with current year and month
        /// </summary>
        public void UpdateCalendar(DateTime currentMonth) {
            // Months are compared as Year * 12 + Month so that year boundaries work. The right
            // arrow shows only while the displayed month is before the start month, and the left
            // arrow only while it equals the start month. With a start month of March, March shows
            // only the left arrow and February only the right one.
            RightArrowBtn.gameObject.SetActive(currentMonth.Year * 12 + currentMonth.Month < m_StartDate.Year * 12 + m_StartDate.Month);
            LeftArrowBtn.gameObject.SetActive(currentMonth.Year == m_StartDate.Year && currentMonth.Month == m_StartDate.Month);
            m_ActiveMonth = currentMonth;
            // "Y" is the culture's year-month pattern.
            MonthLbl.text = m_ActiveMonth.ToString("Y");
            var daysInMonth = DateTime.DaysInMonth(m_ActiveMonth.Year, m_ActiveMonth.Month);
            var firstOfMonth = new DateTime(m_ActiveMonth.Year, m_ActiveMonth.Month, 1);
            // Column of the 1st, counting from Sunday; each case gives the same number as
            // (int)DayOfWeek.
            int monthIndex = 0;
            switch (firstOfMonth.DayOfWeek.ToString()) {
                case "Sunday":
                    monthIndex = 0;
                    break;
                case "Monday":
                    monthIndex = 1;
                    break;
                case "Tuesday":
                    monthIndex = 2;
                    break;
                case "Wednesday":
                    monthIndex = 3;
                    break;
                case "Thursday":
                    monthIndex = 4;
                    break;
                case "Friday":
                    monthIndex = 5;
                    break;
                case "Saturday":
                    monthIndex = 6;
                    break;
            }
            // Active days lie strictly between 30 days before the start date and the start date
            // itself, so with a midnight start date the start day is inactive unless it is the
            // selected one. Example: a start on the 31st of a 31-day month gives minDate on the
            // 1st, so the 2nd through the 30th are clickable.
            var minDate = m_StartDate.Subtract(TimeSpan.FromDays(30));
            int day = 1;
            for (int i = 0; i < m_DayElements.Count; ++i) {
                // Cells before the column of the 1st and after the last day become blank padding.
                // Example: a 31-day month starting on Wednesday fills cells 3–33 with days 1–31
                // and blanks cells 0–2 and 34–41.
                if (i >= monthIndex && day <= daysInMonth) {
                    DidIWinCalendarDayElement dayElement = m_DayElements[i];
                    var newDate = new DateTime(m_ActiveMonth.Year, m_ActiveMonth.Month, day);
                    dayElement.UpdateDate(newDate);

                    // Selection is matched on month and day only.
                    if (m_ActiveMonth.Month == m_SelectedDay.Month && day == m_SelectedDay.Day) {
                        dayElement.SelectDay();
                    }
                    else if (newDate > minDate && newDate < m_StartDate) {
                        dayElement.DeselectDay();
                    }
                    else {
                        dayElement.InactiveDay();
                    }
                    day++;
                }
                else {
                    m_DayElements[i].DisableElement();
                    continue;
                }
            }
        }
        #endregion // END UPDATING CACLENDAR
        #endregion // END INIT

        #region BUTTON ACTIONS

        #region ARROW BUTTONS        
        /// <summary>
        /// Steps back one month, wrapping January to December of the previous year. The day is
        /// clamped to the new month's length so the DateTime constructor gets a valid day; for
        /// example, 31 March becomes 29 or 28 February.
        /// </summary>
        void HandleLeftArrowBtnOnClick(object sender, Altetia.UGUI.Controls.UGUIInteractionEventArgs e) {
            var month = m_ActiveMonth.Month;
            var year = m_ActiveMonth.Year;
            var day = m_ActiveMonth.Day;
            month--;
            if (month < 1) {
                month = 12;
                year--;
            }
            DateTime newTime = new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
            UpdateCalendar(newTime);
        }

        /// <summary>
        /// Mirror of the left arrow: steps forward one month, wrapping December to January of the
        /// next year, with the same day clamp.
        /// </summary>
        void HandleRightArrowBtnOnClick(object sender, Altetia.UGUI.Controls.UGUIInteractionEventArgs e) {
            var month = m_ActiveMonth.Month;
            var year = m_ActiveMonth.Year;
            var day = m_ActiveMonth.Day;
            month++;
            if (month > 12) {
                month = 1;
                year++;
            }
            DateTime newTime = new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
            UpdateCalendar(newTime);
        }
        #endregion // END ARROW BUTTONS
        #endregion // END BUTTON ACTIONS

        #region LISTENERS
        /// <summary>
        /// Called once from Init; a second call would add the handlers again.
        /// </summary>
        void AddListeners() {
            LeftArrowBtn.OnClick += HandleLeftArrowBtnOnClick;
            RightArrowBtn.OnClick += HandleRightArrowBtnOnClick;
        }
        #endregion // END LISTENERS
    }
}
