/*
 * Creates and configures a persistent Google Analytics component on demand, then starts a session
 * and logs one screen. Dispose destroys the component and its host object. ConnectGoogleAnalytics
 * must be called explicitly. It does nothing when the app's API config disables analytics, and
 * then disposal has nothing to clean up.
 */
using UnityEngine;
using DRAVAVAN.Common.SDK;
using System;
using System.Collections.Generic;
using DRAVAVAN.Common.Tracking;

namespace DRAVAVAN.Lotto.SDK
{
	public class GoogleAnalyticsSDKManager : BasePCHSDKManager, IDisposable, ITrackableSDK
	{
		#region member variables

		private GameObject m_GameObject;
		private GoogleAnalyticsV4 m_GoogleAnalytics;
		private bool m_IsAvailable;

		#endregion

		#region constructor

		public GoogleAnalyticsSDKManager(bool _isEnabled)
			: base(_isEnabled)
		{
			
		}

		#endregion

		#region class functions

		public void ConnectGoogleAnalytics()
		{
			if (!AppContent.Instance.AppData.Api.IsGoogleAnalyticsEnabled)
			{
				return;
			}

			m_GameObject = new GameObject("[GOOGLE ANALYTICS MANAGER]");

			// disable the gameObject so the new settings don't take
			// effect until we turn it back on
			m_GameObject.SetActive(false);

			// The host object survives scene loads, so tracking continues across scene changes
			// until DisposeSelf destroys it.
			UnityEngine.Object.DontDestroyOnLoad(m_GameObject);

			m_GoogleAnalytics = m_GameObject.AddComponent<GoogleAnalyticsV4>();
			// One tracking ID from the app config is assigned to the Android, iOS and
			// other-platform slots alike.
			m_GoogleAnalytics.androidTrackingCode =
				m_GoogleAnalytics.IOSTrackingCode =
					m_GoogleAnalytics.otherTrackingCode =
						AppContent.Instance.AppData.Api.GoogleAnalyticsTrackingID;
			m_GoogleAnalytics.anonymizeIP = false;
			m_GoogleAnalytics.bundleIdentifier = "com.dravavan.cashlotto";
			m_GoogleAnalytics.bundleVersion = AppContent.Instance.BuildNumber;
			m_GoogleAnalytics.dispatchPeriod = 5;
			m_GoogleAnalytics.sampleFrequency = 100;
			m_GoogleAnalytics.dryRun = false;
			m_GoogleAnalytics.logLevel = GoogleAnalyticsV4.DebugMode.VERBOSE;
			m_GoogleAnalytics.productName = "Lotto Blast";

			m_GameObject.SetActive(true);

			m_GoogleAnalytics.StartSession();
			m_GoogleAnalytics.LogScreen("LottoBlast");
		}

		#endregion

		#region override functions

		/// <summary>
		/// Each reference is cleared after its object is destroyed. A second call therefore finds
		/// both null and only reaches the base.
		/// </summary>
		protected override void DisposeSelf()
		{
			if (m_GoogleAnalytics != null)
			{
				m_GoogleAnalytics.Dispose();
				GameObject.Destroy(m_GoogleAnalytics.gameObject);
				m_GoogleAnalytics = null;
			}

			if (m_GameObject != null)
			{
				GameObject.Destroy(m_GameObject);
				m_GameObject = null;
			}

			base.DisposeSelf();
		}

		#endregion

		#region ITrackableSDK implementation
		public void TrackEvent (string _event, Dictionary<string, object> _params)
		{
		}

		#endregion
	}
}
