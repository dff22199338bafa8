/*
 * Owns the full set of lotto numbers for a card, numbered 1 to numTotal, and enforces how many may
 * be picked. Every LottoNumberVO is created here and subscribed to its Bindings, so any state
 * change marks both cached query lists stale. The next call to GetSelectedNumbers or
 * GetUserSelectedNumbers then rebuilds its list. Toggling, quick-pick filling and direct state
 * setting all change state on the VOs and rely on that notification to invalidate the caches.
 */
using System.Collections;
using System.Collections.Generic;
using Altetia.DelayedExecution;
using Altetia.UGUI;
using Altetia.UGUI.Controls;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class LottoNumberManager : IEnumerable<DRAVAVAN.Lotto.Data.LottoNumberVO>
	{
		private readonly List<DRAVAVAN.Lotto.Data.LottoNumberVO> m_Numbers = new List<DRAVAVAN.Lotto.Data.LottoNumberVO>();
		private readonly List<DRAVAVAN.Lotto.Data.LottoNumberVO> m_SelectedNumbers = new List<DRAVAVAN.Lotto.Data.LottoNumberVO>();
		/// <summary>
		/// Both caches start dirty so the first query builds them.
		/// </summary>
		private bool m_SelectedNumbersIsDirty = true;
		private readonly List<DRAVAVAN.Lotto.Data.LottoNumberVO> m_UserSelectedNumbers = new List<DRAVAVAN.Lotto.Data.LottoNumberVO>();
		private bool m_UserSelectedNumbersIsDirty = true;
		private int m_PickTotal;

		public LottoNumberManager(int numTotal, int pickTotal)
		{
			SetNumbers(numTotal);
			m_PickTotal = pickTotal;
		}

		public bool IsPickTotal
		{
			get
			{
				return GetSelectedNumbers().Count == m_PickTotal;
			}
		}

		/// <summary>
		/// The index is zero-based, so index 0 holds Number 1.
		/// </summary>
		public DRAVAVAN.Lotto.Data.LottoNumberVO this[int index]
		{
			get
			{
				return m_Numbers[index];
			}
			set
			{
				m_Numbers[index] = value;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_Numbers.GetEnumerator();
		}

		public IEnumerator<DRAVAVAN.Lotto.Data.LottoNumberVO> GetEnumerator()
		{
			return m_Numbers.GetEnumerator();
		}

		/// <summary>
		/// Counts both Selected and QuickSelected numbers. It returns the cached list itself, so
		/// callers share it and see it cleared and refilled after the next state change.
		/// </summary>
		public List<DRAVAVAN.Lotto.Data.LottoNumberVO> GetSelectedNumbers()
		{
			if (m_SelectedNumbersIsDirty)
			{
				m_SelectedNumbers.Clear();
				m_SelectedNumbers.AddRange(m_Numbers.FindAll((vo) => { return vo.IsSelected; }));
				m_SelectedNumbersIsDirty = false;
			}

			return m_SelectedNumbers;
		}

		/// <summary>
		/// Counts only numbers the user chose, in state Selected, and leaves out quick picks.
		/// </summary>
		public List<DRAVAVAN.Lotto.Data.LottoNumberVO> GetUserSelectedNumbers()
		{
			if (m_UserSelectedNumbersIsDirty)
			{
				m_UserSelectedNumbers.Clear();
				m_UserSelectedNumbers.AddRange(m_Numbers.FindAll((vo) => { return vo.CurrentState == Data.LottoNumberVO.State.Selected; }));
				m_UserSelectedNumbersIsDirty = false;
			}

			return m_UserSelectedNumbers;
		}

		public void ResetSelectedNumbers()
		{
			m_Numbers.ForEach((DRAVAVAN.Lotto.Data.LottoNumberVO vo) =>
			{
				vo.CurrentState = DRAVAVAN.Lotto.Data.LottoNumberVO.State.Unselected;
			});
		}

		public void ResetQuickSelectedNumbers()
		{
			m_Numbers.ForEach((DRAVAVAN.Lotto.Data.LottoNumberVO vo) =>
			{
				if (vo.CurrentState == DRAVAVAN.Lotto.Data.LottoNumberVO.State.QuickSelected)
				{
					vo.CurrentState = DRAVAVAN.Lotto.Data.LottoNumberVO.State.Unselected;
				}
			});
		}

        /// <summary>
        /// Unselecting is always allowed, but selecting fails and returns false once the picked
        /// count, quick picks included, reaches m_PickTotal. Example with m_PickTotal 6 and six
        /// numbers picked: toggling a seventh returns false. Toggling a picked one, even a
        /// QuickSelected one, makes it Unselected and returns true.
        /// </summary>
        public bool ToggleNumberIsSelected(DRAVAVAN.Lotto.Data.LottoNumberVO data)
        {
            if (!data.IsSelected && GetSelectedNumbers().Count >= m_PickTotal)
            {
                return false;
            }

            data.CurrentState = data.IsSelected ? DRAVAVAN.Lotto.Data.LottoNumberVO.State.Unselected : DRAVAVAN.Lotto.Data.LottoNumberVO.State.Selected;
            return true;
        }

		/// <summary>
		/// Clears every state, then marks the first m_PickTotal entries of the shuffled copy as
		/// QuickSelected. This assumes m_PickTotal is no larger than the number count.
		/// </summary>
		public void QuickSelectAllNumbers()
		{
			ResetSelectedNumbers();
			var qsNumbers = new List<DRAVAVAN.Lotto.Data.LottoNumberVO>(m_Numbers);
			qsNumbers.Shuffle();
			for (int i = 0; i < m_PickTotal; i++)
			{
				qsNumbers[i].CurrentState = DRAVAVAN.Lotto.Data.LottoNumberVO.State.QuickSelected;
			}
		}

        /// <summary>
        /// Keeps the user's Selected numbers and replaces only the quick picks. Example:
        /// m_PickTotal 6 with 2 user picks gives 4 quick picks drawn from the numbers that are not
        /// Selected. With 6 user picks the loop does nothing.
        /// </summary>
        public void QuickSelectRemainingNumbers()
        {
            // The reset runs first so that both the candidate list and the count treat the
            // previous quick picks as Unselected.
            ResetQuickSelectedNumbers();
            var qsNumbers = new List<DRAVAVAN.Lotto.Data.LottoNumberVO>(m_Numbers.FindAll(n => n.CurrentState != DRAVAVAN.Lotto.Data.LottoNumberVO.State.Selected));
            qsNumbers.Shuffle();
            var totalQuickPicks = m_PickTotal - GetUserSelectedNumbers().Count;
            for (int i = 0; i < totalQuickPicks; i++)
            {
                qsNumbers[i].CurrentState = DRAVAVAN.Lotto.Data.LottoNumberVO.State.QuickSelected;
            }
        }

        public void SetNumberState(int number, DRAVAVAN.Lotto.Data.LottoNumberVO.State state)
        {
            DRAVAVAN.Lotto.Data.LottoNumberVO numberVo = m_Numbers.Find(match => match.Number == number);
            if (numberVo == null)
            {
                // Not found. Can't set state.
                return;
            }

            numberVo.CurrentState = state;
        }

		private void SetNumbers(int numTotal)
		{
			m_Numbers.Clear();

			for (int i = 0; i < numTotal; i++)
			{
				var lottoNumberVO = new DRAVAVAN.Lotto.Data.LottoNumberVO()
				{
					Number = i + 1,
					CurrentState = DRAVAVAN.Lotto.Data.LottoNumberVO.State.Unselected
				};
				lottoNumberVO.Bindings.OnPropertyChanged += HandleOnPropertyChanged;
				m_Numbers.Add(lottoNumberVO);
			}
		}

		private void HandleOnPropertyChanged(object sender, Altetia.Data.BindingEventArgs e)
		{
			if (e.PropertyName == DRAVAVAN.Lotto.Data.LottoNumberVO.STATE_CHANGED)
			{
				m_SelectedNumbersIsDirty = true;
				m_UserSelectedNumbersIsDirty = true;
			}
		}
	}
}
