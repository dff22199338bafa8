/*
 * Returns the URL the app was launched with by calling a static Java method through Unity's
 * Android bridge. A URL stored with OverrideWithFakedLaunchURL is returned instead, with a logged
 * warning, until ClearFakedLaunchURL resets it to null.
 */
using UnityEngine;

namespace Altetia.DeepLink
{
	public static class LaunchURLUtil
	{
		private static string sz_FakedLaunchURL;

		public static void OverrideWithFakedLaunchURL(string _fakedLaunchURL)
		{
			sz_FakedLaunchURL = _fakedLaunchURL;
		}

		public static void ClearFakedLaunchURL()
		{
			OverrideWithFakedLaunchURL(null);
		}

		public static string GetLaunchURL()
		{
			if (sz_FakedLaunchURL != null)
			{
				Debug.Log("<color=#FFA500>[LAUNCH URL UTIL] - WARNING - Returning Faked Launch URL " + sz_FakedLaunchURL + "</color>");
				return sz_FakedLaunchURL;
			}
            
			AndroidJavaClass activityClass = new AndroidJavaClass("com.altetia.utils.LaunchURLActivity");
			string launchUrl = activityClass.CallStatic<string>("getLaunchURL");
			// The Java class handle is disposed right after the single call, so no bridge
			// reference stays held.
			activityClass.Dispose();
            
			return launchUrl;
		}
	}
}
