/*
 * Event payload for a ticker message, with a flag for wiping the ticker queue.
 */
using System;

namespace DRAVAVAN.Lotto.UI
{
	public class TickerEventArgs : EventArgs
	{
		public string Message;
		public bool ShouldWipeQueue;

		public TickerEventArgs(string _message, bool _shouldWipeQueue)
		{
			Message = _message;
			ShouldWipeQueue = _shouldWipeQueue;
		}
	}
}
