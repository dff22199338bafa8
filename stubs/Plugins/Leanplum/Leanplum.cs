// Stand-in for the Leanplum SDK's Leanplum class: calls logged, Start succeeds, a message from a setting.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace LeanplumSDK
{
	/// <summary>
	/// Start raises Started with success and then VariablesChanged (there are no remote
	/// variables to wait for).
	/// </summary>
	public static class Leanplum
	{
		public delegate void StartHandler(bool success);
		public delegate void VariablesChangedHandler();

		public static event StartHandler Started;
		public static event VariablesChangedHandler VariablesChanged;

		public static void SetAppVersion(string _version)
		{
			Debug.Log("[Leanplum] SetAppVersion " + _version);
		}

		public static void SetAppIdForProductionMode(string _appID, string _accessKey)
		{
			Debug.Log("[Leanplum] SetAppIdForProductionMode " + _appID);
		}

		public static void SetDeviceId(string _deviceID)
		{
			Debug.Log("[Leanplum] SetDeviceId " + _deviceID);
		}

		public static void SetGcmSenderId(string _senderID)
		{
			Debug.Log("[Leanplum] SetGcmSenderId " + _senderID);
		}

		public static void Start()
		{
			Debug.Log("[Leanplum] Start with " + LeanplumFactory.SDK);
			sz_HasShownMessage = false;
			if (Started != null)
			{
				Started(true);
			}
			if (VariablesChanged != null)
			{
				VariablesChanged();
			}
		}

		/// <summary>
		/// The campaign message the setting LOTTO_LEANPLUM_MESSAGE names ("ACTION NAME?args") opens
		/// once a start, when the game tracks the event LOTTO_LEANPLUM_TRIGGER (default
		/// MainMenu_Open): the custom messaging plugin tells the game's message object.
		/// </summary>
		public static void Track(string _event, IDictionary<string, object> _parameters)
		{
			Debug.Log("[Leanplum] Track " + _event + Describe(_parameters));
			string message = System.Environment.GetEnvironmentVariable("LOTTO_LEANPLUM_MESSAGE");
			GameObject receiver = GameObject.Find("LeanplumCustomMessageManager");
			if (!sz_HasShownMessage && !string.IsNullOrEmpty(message) && receiver != null && _event == (System.Environment.GetEnvironmentVariable("LOTTO_LEANPLUM_TRIGGER") ?? "MainMenu_Open"))
			{
				sz_HasShownMessage = true;
				Debug.Log("[Leanplum] Message " + message);
				receiver.SendMessage("OnCustomMessageTriggered", message.Split('?')[0], SendMessageOptions.DontRequireReceiver);
			}
		}

		private static bool sz_HasShownMessage;

		public static void SetUserAttributes(IDictionary<string, object> _attributes)
		{
			Debug.Log("[Leanplum] SetUserAttributes" + Describe(_attributes));
		}

		public static void SetUserId(string _userID)
		{
			Debug.Log("[Leanplum] SetUserId " + _userID);
		}

		private static string Describe(IDictionary<string, object> _values)
		{
			StringBuilder text = new StringBuilder();
			if (_values != null)
			{
				foreach (KeyValuePair<string, object> pair in _values)
				{
					text.Append(" " + pair.Key + "=" + pair.Value);
				}
			}
			return text.ToString();
		}
	}
}
