/*
 * Shows interstitial ads at named placements, both on request and on a repeating timer. Init
 * starts a per-frame callback that fires the "timed_interval" placement each time the configured
 * interval elapses. The callback is skipped during login and out-of-experience states.
 * CallPlacement looks up the placement in the config map and acts only when it maps to "tapjoy",
 * building a one-network interstitial request. m_InterstitialBeingRequested holds the last
 * placement called, so a repeated call for it is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using Altetia.AssetManagement;
using Altetia.Core;
using Altetia.Content;
using System;
using DRAVAVAN.Lotto.UI;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Common.AdNetworks;
using Altetia.DelayedExecution;

namespace DRAVAVAN.Lotto.SDK
{
    public class PlacementManager : KAbstractDisposable
    {
		#region member variables

		private float m_StartIntervalTime;
		private string m_InterstitialBeingRequested;
		private UpdateHandle m_UpdateHandle;

		#endregion

		#region constructor

		public PlacementManager()
		{

		}

		#endregion

		#region public functions

		public void Init()
		{
			m_StartIntervalTime = Time.realtimeSinceStartup;
			m_UpdateHandle = UpdateHandle.Create("Placement Manager");
			m_UpdateHandle.OnUpdate += HandleIntervalOnUpdate;
		}

		private void HandleIntervalOnUpdate(object _sender, EventArgs _e)
		{
			if (AppContent.Instance.IsOutOfExperience || AppContent.Instance.IsLoggingIn)
			{
				return;
			}

			var currentTime = Time.realtimeSinceStartup;
			// Real time since startup is used, so the interval is unaffected by time scale. For
			// example, starting at 100 with an interval of 300, the placement fires on the first
			// frame at 400 or later. The timer then restarts from that frame.
			var elapsedTime = currentTime - m_StartIntervalTime;

			if(elapsedTime >= AppContent.Instance.AppData.Config.UpsightTimedInterval)
			{
				// Clearing the marker lets the timer fire again even when the last call was also
				// the timed placement, which would otherwise be dropped as a repeat.
				if (m_InterstitialBeingRequested == "timed_interval")
				{
					m_InterstitialBeingRequested = null;
				}
				CallPlacement("timed_interval");
				m_StartIntervalTime = Time.realtimeSinceStartup;
			}
		}

		public void CallPlacement(string _placement, bool force = false)
		{
			if (AppContent.Instance == null || AppContent.Instance.AppData == null ||
			    AppContent.Instance.AppData.Config == null || AppContent.Instance.AdNetworkManager == null)
			{
				return;
			}

			// During the tutorial, calls are dropped unless force is true. The marker is not set
			// then, so the same placement can be tried again later.
			if (m_InterstitialBeingRequested == _placement || (AppContent.Instance.IsTutorialPresent && ! force))
			{
				return;
			}
			m_InterstitialBeingRequested = _placement;
			
			if(AppContent.Instance.AppData.Config.Placements != null && 
                AppContent.Instance.AppData.Config.Placements.ContainsKey(_placement) && 
				AppContent.Instance.AppData.Config.Placements[_placement] == "tapjoy")
			{
				Debug.Log("TAPJOY - Call Placement " + _placement);

				List<AdNetworkVO> networks = new List<AdNetworkVO>();
				AdNetworkVO network = new AdNetworkVO();
				TapjoyAdNetworkContextVO context = new TapjoyAdNetworkContextVO();
				network.ContextVO = context;
				context.AdType = AdTypeEnum.INTERSTITIAL;
				context.Placement = _placement;
				context.Referer = "Upsight";
				network.ProviderKey = "tapjoy";
				networks.Add(network);

				// Only these two placements pass the global failure handler; all others show the
				// ad without a failure callback.
				if (_placement == "main_menu_mg" || _placement == "android_quit_mg")
				{
					AppContent.Instance.AdNetworkManager.ShowAd(networks, null, AppContent.Instance.HandleAdNetworkGlobalFailure);
				}
				else
				{
					AppContent.Instance.AdNetworkManager.ShowAd(networks, null, null);
				}
			}
			else
			{
				Debug.Log("Placement called, but only Tapjoy is supported");
			}
		}

		#endregion

		#region override functions

		protected override void DisposeSelf()
    	{
			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			base.DisposeSelf();
		}
    	
    	#endregion
    }
}
