/*
 * Event payload carrying one FacebookEventCodeEnum value, fixed at construction.
 */
using System;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookEventArgs : EventArgs
	{
		public FacebookEventCodeEnum EventCode;

		public FacebookEventArgs(FacebookEventCodeEnum _code)
		{
			EventCode = _code;
		}
	}
}
