/*
 * Reports ITrackableSDK events to GrowMobileSDK, passing the parameter dictionary serialized to a
 * JSON string.
 */
using System.Collections.Generic;

using Altetia.Core;
using Altetia.Data;

using DRAVAVAN.Common.Tracking;

namespace DRAVAVAN.Common.SDK
{
	public class GrowMobileSDKManager : BasePCHSDKManager, ITrackableSDK
	{
		public GrowMobileSDKManager (bool _isEnabled) : base (_isEnabled)
		{
		}

		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}

		public void TrackEvent (string _event, Dictionary<string, object> _params)
		{
			// Only IsEnabled is checked, not CanUse, so IsAvailable has no effect here.
			if(!IsEnabled)
			{
				return;
			}

			GrowMobileSDK.reportAction (_event, Json.Serialize (_params));
		}
		
	}
}
