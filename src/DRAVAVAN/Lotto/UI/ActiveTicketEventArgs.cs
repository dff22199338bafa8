/*
 * Event payload carrying a single active-ticket total, fixed at construction.
 */
using System;

namespace DRAVAVAN.Lotto.UI
{
    public class ActiveTicketEventArgs : EventArgs
    {
        public int Total;

        public ActiveTicketEventArgs(int _total)
        {
            Total = _total;
        }
    }
}
