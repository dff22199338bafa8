/*
 * Holds one lotto number and its selection state. It dispatches STATE_CHANGED through its Bindings
 * whenever the state actually changes, so listeners such as LottoNumberManager can mark their
 * cached selections stale.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
	public class LottoNumberVO : KAbstractDataVO
    {
		public const string STATE_CHANGED = "StateChanged";

        public enum State
        {
            Unselected,
            Selected,
            QuickSelected
        }

		public int Number;
        private bool mIsSelected;

        private State m_CurrentState;
        public State CurrentState { 
            get
            {
                return m_CurrentState;
            }
            set
            {
                // The comparison happens before the assignment, so setting the same state again
                // dispatches nothing.
                var stateChanged = value != m_CurrentState;
                m_CurrentState = value;
                if (stateChanged)
                {
					Bindings.Dispatch(STATE_CHANGED);
                }
            }
        }
        public bool IsSelected 
        {
            get
            {
                return this.m_CurrentState != LottoNumberVO.State.Unselected;
            }
        }

		public LottoNumberVO()
		{
		}
    }
}
