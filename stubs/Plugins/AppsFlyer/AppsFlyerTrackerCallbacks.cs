// Stand-in for the AppsFlyer SDK's AppsFlyerTrackerCallbacks component.
using System;
using UnityEngine;

/// <summary>
/// Receives the SDK's conversion messages and raises them as events.
/// </summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
	public event Action<string> OnConversionDataReceivedSuccess;
	public event Action<string> OnConversionDataReceivedFailed;

	public void didReceiveConversionData(string _conversionData)
	{
		if (OnConversionDataReceivedSuccess != null)
		{
			OnConversionDataReceivedSuccess(_conversionData);
		}
	}

	public void didReceiveConversionDataWithError(string _error)
	{
		if (OnConversionDataReceivedFailed != null)
		{
			OnConversionDataReceivedFailed(_error);
		}
	}
}
