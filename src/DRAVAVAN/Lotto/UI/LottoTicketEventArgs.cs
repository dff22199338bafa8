/*
 * Event payload that hands listeners the LottoTicketElement involved, set once at construction.
 */
using System;

namespace DRAVAVAN.Lotto.UI
{
	public class LottoTicketEventArgs : EventArgs
	{
		public LottoTicketEventArgs(LottoTicketElement _element)
		{
			Element = _element;
		}

		public LottoTicketElement Element { get; private set; }
	}
}
