/*
 * Asks a Java helper class, through Unity's Android bridge, for a device identifier and hands it
 * to a C# callback. GetDeviceID keeps the callback, creates a persistent GameObject whose
 * component is given HandleDeviceIDAcquired, and passes that object's name to the Java side.
 * HandleDeviceIDAcquired forwards the answer, then disposes the Java handles and destroys the
 * object. All state is static, so only one request can be pending at a time.
 */
using UnityEngine;

namespace Altetia.Plugins
{
	/// <summary>
	/// Device ID plugin for Android only.
	/// </summary>
	public static class DeviceIDPlugin 
	{	
	    /// <summary>
	    /// Sent to the callback whenever the reply is null or empty.
	    /// </summary>
	    public const string DEVICE_ID_DISABLED = "DISABLED";
	    
		private static System.Action<string> sz_DeviceIDCallback;
		private static GameObject sz_DeviceIDCallbackObject;
		private static DeviceIDUtilCallbackObject sz_DeviceIDMonoBehaviour;
		private static AndroidJavaClass sz_AltetiaUtilsJC;
		private static AndroidJavaClass sz_UnityMainJC;
		private static AndroidJavaObject sz_UnityCurrentActivityJO;

		public static void GetDeviceID (System.Action<string> _deviceIDCallback) 
		{
			sz_DeviceIDCallback = _deviceIDCallback;

			sz_UnityMainJC = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			sz_UnityCurrentActivityJO = sz_UnityMainJC.GetStatic<AndroidJavaObject> ("currentActivity");

			// The Java side is told this name, and DontDestroyOnLoad keeps the object alive across
			// scene loads until the reply arrives.
			sz_DeviceIDCallbackObject = new GameObject ("KUDeviceIDCallbackObject");
			Object.DontDestroyOnLoad (sz_DeviceIDCallbackObject);
			sz_DeviceIDMonoBehaviour = sz_DeviceIDCallbackObject.AddComponent<DeviceIDUtilCallbackObject> ();
			sz_DeviceIDMonoBehaviour.Init (HandleDeviceIDAcquired);

			sz_AltetiaUtilsJC = new AndroidJavaClass ("com.altetia.utils.DeviceIDUtil");
			sz_AltetiaUtilsJC.CallStatic ("getDeviceID", sz_UnityCurrentActivityJO, sz_DeviceIDCallbackObject.name, "HandleDeviceIDAcquired");
		}

		private static void HandleDeviceIDAcquired (string _deviceID) 
		{
			if (sz_DeviceIDCallback != null) 
			{
				// A reply of "" reaches the callback as "DISABLED".
				sz_DeviceIDCallback (string.IsNullOrEmpty (_deviceID) ? DEVICE_ID_DISABLED : _deviceID);
			}

			if (sz_UnityCurrentActivityJO != null) 
			{
				sz_UnityCurrentActivityJO.Dispose ();
				sz_UnityCurrentActivityJO = null;
			}

			if (sz_UnityMainJC != null) 
			{
				sz_UnityMainJC.Dispose ();
				sz_UnityMainJC = null;
			}

			if (sz_AltetiaUtilsJC != null) 
			{
				sz_AltetiaUtilsJC.Dispose ();
				sz_AltetiaUtilsJC = null;
			}

			// Cleanup runs only after the callback returns.
			Object.Destroy (sz_DeviceIDCallbackObject);
			sz_DeviceIDCallbackObject = null;
			sz_DeviceIDMonoBehaviour = null;
			sz_DeviceIDCallback = null;
		}
	}
}
