// Stand-in for the Google Analytics plugin's GoogleAnalyticsV4 component: sessions and screens are logged.
using UnityEngine;

/// <summary>
/// Tracker component; the game sets its fields, then starts a session and logs screens.
/// </summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
	public enum DebugMode
	{
		ERROR,
		VERBOSE
	}

	public string androidTrackingCode;
	public string IOSTrackingCode;
	public string otherTrackingCode;
	public string productName;
	public string bundleIdentifier;
	public string bundleVersion;
	public int dispatchPeriod = 5;
	public int sampleFrequency = 100;
	public DebugMode logLevel = DebugMode.ERROR;
	public bool anonymizeIP;
	public bool dryRun;

	private bool m_IsSessionStarted;

	public void StartSession()
	{
		m_IsSessionStarted = true;
		Log("StartSession " + productName + " " + bundleIdentifier + " " + bundleVersion + " tracking " + otherTrackingCode);
	}

	public void LogScreen(string _title)
	{
		Log("LogScreen " + _title + (m_IsSessionStarted ? string.Empty : " (no session)"));
	}

	public void Dispose()
	{
		m_IsSessionStarted = false;
		Log("Dispose");
	}

	private void Log(string _message)
	{
		Debug.Log("[GoogleAnalytics] " + _message);
	}
}
