// Stand-in for the GrowMobile SDK's reporting class.
using UnityEngine;

namespace DRAVAVAN
{
	/// <summary>
	/// Accepts the reports the game sends and logs them.
	/// </summary>
	public static class GrowMobileSDK
	{
		public static void reportAction(string _action, string _jsonParams)
		{
			Debug.Log("[GrowMobile] reportAction " + _action + " " + _jsonParams);
		}

		public static void reportAdView(string _adName)
		{
			Debug.Log("[GrowMobile] reportAdView " + _adName);
		}
	}
}
