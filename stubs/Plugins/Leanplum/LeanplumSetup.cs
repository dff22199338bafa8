// Stand-in for the Leanplum SDK's set-up classes: the SDK factory, its native/Android choices, socket utilities and the helper object.
using UnityEngine;

namespace LeanplumSDK
{
	/// <summary>
	/// Base of the SDK implementations the factory holds.
	/// </summary>
	public abstract class LeanplumSDKObject
	{
	}

	public class LeanplumNative : LeanplumSDKObject
	{
	}

	public class LeanplumAndroid : LeanplumSDKObject
	{
	}

	public static class LeanplumFactory
	{
		public static LeanplumSDKObject SDK { get; set; }
	}

	public class SocketUtils
	{
	}

	public static class SocketUtilsFactory
	{
		public static SocketUtils Utils { get; set; }
	}

	/// <summary>
	/// The SDK's scene object, created on first use.
	/// </summary>
	public class LeanplumUnityHelper : MonoBehaviour
	{
		private static LeanplumUnityHelper sz_Instance;

		public static LeanplumUnityHelper Instance
		{
			get
			{
				if (sz_Instance == null)
				{
					sz_Instance = new GameObject("LeanplumUnityHelper").AddComponent<LeanplumUnityHelper>();
				}
				return sz_Instance;
			}
		}
	}
}
