// Stand-in for the Fyber SDK's start builder and its Settings.
using UnityEngine;

namespace FyberPlugin
{
	/// <summary>
	/// Builder that starts the SDK: Fyber.With(appId).WithUserId(..).WithSecurityToken(..).Start().
	/// </summary>
	public class Fyber
	{
		private static bool sz_IsStarted;
		private static string sz_UserID;

		private readonly string m_AppID;
		private string m_UserID;

		private Fyber(string _appID)
		{
			m_AppID = _appID;
		}

		internal static bool IsStarted
		{
			get { return sz_IsStarted; }
		}

		internal static string UserID
		{
			get { return sz_UserID; }
		}

		public static Fyber With(string _appID)
		{
			return new Fyber(_appID);
		}

		public Fyber WithUserId(string _userID)
		{
			m_UserID = _userID;
			return this;
		}

		public Fyber WithSecurityToken(string _securityToken)
		{
			return this;
		}

		public Settings Start()
		{
			sz_IsStarted = true;
			sz_UserID = m_UserID;
			Debug.Log("[Fyber] Start app " + m_AppID + " for user " + m_UserID);
			return new Settings();
		}
	}

	/// <summary>
	/// The settings of a started SDK; the game keeps it and sets nothing on it.
	/// </summary>
	public class Settings
	{
	}
}
