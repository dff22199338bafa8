// Stand-in for the AppsFlyer SDK's AppsFlyer class: calls are accepted and logged, the install is organic.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Conversion data is sent, as the native SDK does, by a message to the named callback object.
/// </summary>
public static class AppsFlyer
{
	private const string ORGANIC_CONVERSION = "{\"af_status\":\"Organic\",\"af_message\":\"organic install\",\"is_first_launch\":true}";

	public static void setAppsFlyerKey(string _key)
	{
		Debug.Log("[AppsFlyer] setAppsFlyerKey");
	}

	public static void setAppID(string _appID)
	{
		Debug.Log("[AppsFlyer] setAppID " + _appID);
	}

	public static void setCustomerUserID(string _userID)
	{
		Debug.Log("[AppsFlyer] setCustomerUserID " + _userID);
	}

	public static void loadConversionData(string _callbackObject, string _callbackMethod, string _callbackFailedMethod)
	{
		GameObject callbackObject = GameObject.Find(_callbackObject);
		if (callbackObject == null)
		{
			Debug.LogWarning("[AppsFlyer] no callback object named " + _callbackObject);
			return;
		}
		Debug.Log("[AppsFlyer] conversion data " + ORGANIC_CONVERSION);
		callbackObject.SendMessage(_callbackMethod, ORGANIC_CONVERSION);
	}

	public static void trackAppLaunch()
	{
		Debug.Log("[AppsFlyer] trackAppLaunch");
	}

	public static void trackRichEvent(string _eventName, Dictionary<string, string> _eventValues)
	{
		StringBuilder line = new StringBuilder("[AppsFlyer] trackRichEvent " + _eventName);
		if (_eventValues != null)
		{
			foreach (KeyValuePair<string, string> pair in _eventValues)
			{
				line.Append(" " + pair.Key + "=" + pair.Value);
			}
		}
		Debug.Log(line.ToString());
	}
}
