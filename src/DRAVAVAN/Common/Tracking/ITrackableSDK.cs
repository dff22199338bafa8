using System;
using System.Collections.Generic;

namespace DRAVAVAN.Common.Tracking
{
	/// <summary>
	/// An SDK the tracking manager forwards events to; the manager disposes it with itself.
	/// </summary>
	public interface ITrackableSDK : IDisposable
	{
		void TrackEvent(string _event, Dictionary<string, object> _params);
	}
}
