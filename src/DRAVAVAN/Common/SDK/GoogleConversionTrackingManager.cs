/*
 * Forwards conversion reports and usage-tracker switches to a Java bridge class on Android through
 * Unity's JNI wrappers. Init should run first, because every bridge call passes the conversion ID
 * that Init stores, and that ID is null until then. Each public method returns early unless the
 * base CanUse check passes and the game is running outside the OSX and Windows editors. Once past
 * those checks, it gets the current activity, calls one static bridge method and disposes the Java
 * references it created.
 */
using UnityEngine;

namespace DRAVAVAN.Common.SDK
{
	public class GoogleConversionTrackingManager : BasePCHSDKManager
	{
		private const string GOOGLE_CONVERSION_TRACKING_SDK_BRIDGE_CLASS_NAME = "com.dravavan.common.GoogleConversionTrackingSDKBridge";

		private string m_GoogleTrackingConversionID;

		public GoogleConversionTrackingManager (bool _isEnabled) : base (_isEnabled)
		{

		}

		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}

		public void Init(string _googleTrackingConversionID)
		{
			m_GoogleTrackingConversionID = _googleTrackingConversionID;
		}

		/// <summary>
		/// _isRepeatable chooses between the bridge's reportConversionRepeating and
		/// reportConversion. Both receive the activity, the stored ID, the label and the value.
		/// </summary>
		public void ReportConversion(string _label, string _value, string _currencyCode, bool _isRepeatable = false)
		{
			if(!CanUse())
			{
				return;
			}

			// The OSX and Windows editors are skipped because AndroidJavaClass needs an Android
			// player to reach Java classes.
			if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)

			{
				return;
			}
			
			// The hosting activity is read from UnityPlayer's static currentActivity field, which
			// is how a Unity Android build exposes it.
			AndroidJavaClass unityPlayerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activityObject = unityPlayerClass.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass googleConversionTrackingSDKBridgeClass = new AndroidJavaClass (GOOGLE_CONVERSION_TRACKING_SDK_BRIDGE_CLASS_NAME);

			if(_isRepeatable)
			{
				googleConversionTrackingSDKBridgeClass.CallStatic<bool> ("reportConversionRepeating", activityObject, m_GoogleTrackingConversionID, _label, _value);
			}
			else
			{
				googleConversionTrackingSDKBridgeClass.CallStatic<bool> ("reportConversion", activityObject, m_GoogleTrackingConversionID, _label, _value);
			}
			
			// Disposing the three wrappers releases their JNI references now rather than leaving
			// them for garbage collection.
			googleConversionTrackingSDKBridgeClass.Dispose ();
			googleConversionTrackingSDKBridgeClass = null;
			activityObject.Dispose ();
			activityObject = null;
			unityPlayerClass.Dispose ();
			unityPlayerClass = null;
		}

		/// <summary>
		/// Same flow as ReportConversion, but calls enableAutomatedUsageTracker with only the
		/// activity and the stored ID.
		/// </summary>
		public void EnableAutomatedUsageTracker()
		{
			if(!CanUse())
			{
				return;
			}
			
			if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				
			{
				return;
			}
			
			AndroidJavaClass unityPlayerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activityObject = unityPlayerClass.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass googleConversionTrackingSDKBridgeClass = new AndroidJavaClass (GOOGLE_CONVERSION_TRACKING_SDK_BRIDGE_CLASS_NAME);

			googleConversionTrackingSDKBridgeClass.CallStatic<bool> ("enableAutomatedUsageTracker", activityObject, m_GoogleTrackingConversionID);
			
			googleConversionTrackingSDKBridgeClass.Dispose ();
			googleConversionTrackingSDKBridgeClass = null;
			activityObject.Dispose ();
			activityObject = null;
			unityPlayerClass.Dispose ();
			unityPlayerClass = null;
		}

		/// <summary>
		/// Mirror of EnableAutomatedUsageTracker that calls disableAutomatedUsageTracker instead.
		/// </summary>
		public void DisableAutomatedUsageTracker()
		{
			if(!CanUse())
			{
				return;
			}
			
			if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				
			{
				return;
			}
			
			AndroidJavaClass unityPlayerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activityObject = unityPlayerClass.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass googleConversionTrackingSDKBridgeClass = new AndroidJavaClass (GOOGLE_CONVERSION_TRACKING_SDK_BRIDGE_CLASS_NAME);
			
			googleConversionTrackingSDKBridgeClass.CallStatic<bool> ("disableAutomatedUsageTracker", activityObject, m_GoogleTrackingConversionID);
			
			googleConversionTrackingSDKBridgeClass.Dispose ();
			googleConversionTrackingSDKBridgeClass = null;
			activityObject.Dispose ();
			activityObject = null;
			unityPlayerClass.Dispose ();
			unityPlayerClass = null;
		}
	}
}
