// Stand-in for the Tapjoy SDK's Tapjoy class.
using UnityEngine;

namespace TapjoyUnity
{
	public delegate void OnConnectSuccessHandler();

	public delegate void OnConnectFailureHandler();

	/// <summary>
	/// Connects at once and raises OnConnectSuccess.
	/// </summary>
	public static class Tapjoy
	{
		private static bool sz_IsConnected;
		private static string sz_UserID;

		public static event OnConnectSuccessHandler OnConnectSuccess;
		/// <summary>
		/// Never raised in this stub, unlike the SDK, which raises it when Connect fails.
		/// </summary>
		public static event OnConnectFailureHandler OnConnectFailure;

		public static bool IsConnected
		{
			get { return sz_IsConnected; }
		}

		public static void Connect()
		{
			sz_IsConnected = true;
			Debug.Log("[Tapjoy] Connect");
			if (OnConnectSuccess != null)
			{
				OnConnectSuccess();
			}
		}

		internal static string UserID
		{
			get { return sz_UserID; }
		}

		public static void SetUserID(string _userID)
		{
			sz_UserID = _userID;
			Debug.Log("[Tapjoy] SetUserID " + _userID);
		}
	}
}
