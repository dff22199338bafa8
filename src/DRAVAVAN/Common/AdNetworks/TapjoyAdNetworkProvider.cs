/*
 * Connects the Tapjoy SDK when the provider is enabled, then creates a placement for each
 * configured key, stores it by key and requests its content. ShowAd shows a ready placement at
 * once, or records it as pending and waits for the static OnContentReady event. Request results
 * for the pending placement can also end that wait with a failure. While content is on screen,
 * dismiss, show and video-error handlers are attached to static TJPlacement events. They are
 * removed on dismiss or video error, and the outcome is reported through the base class's dispatch
 * methods.
 */
using System.Collections.Generic;
using Altetia.Util;
using UnityEngine;
using TapjoyUnity;

namespace DRAVAVAN.Common.AdNetworks
{
	public class TapjoyAdNetworkProvider : BaseAdNetworkProvider
	{
		/// <summary>
		/// Cast from the VO passed to InitializeProvider; supplies the user id and the placement
		/// keys.
		/// </summary>
		private TapjoyAdNetworkProviderVO m_DataVO = null;
		/// <summary>
		/// Stays null until a connection succeeds, so GetPlacement returns null before then.
		/// </summary>
		private Dictionary<string, TJPlacement> m_Placements = null;
		/// <summary>
		/// Placement that ShowAd is waiting on; set only while waiting for OnContentReady.
		/// </summary>
		private TJPlacement m_PendingPlacement = null;
		
		public TapjoyAdNetworkProvider() : base()
		{
		}

		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}

		internal override void InitializeProvider(BaseAdNetworkProviderVO _vo)
		{
			base.InitializeProvider(_vo);
			// The cast throws InvalidCastException if a VO of another type is passed.
			m_DataVO = (TapjoyAdNetworkProviderVO)_vo;

			// A disabled provider never connects, so m_Placements stays null and IsAdAvailable
			// returns false.
			if (!this.IsEnabled)
			{
				return;
			}

			if (!Tapjoy.IsConnected)
			{
				Tapjoy.OnConnectSuccess += HandleTapjoyConnectSuccess;
				Tapjoy.OnConnectFailure += HandleTapjoyConnectFailed;
				Tapjoy.Connect();
			}
			else
			{
				// Already connected, so placements are set up right away without waiting for an
				// event.
				HandleTapjoyConnectSuccess();
			}
		}

		private void HandleTapjoyConnectSuccess()
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Connect Success");
			Tapjoy.OnConnectSuccess -= HandleTapjoyConnectSuccess;
			Tapjoy.OnConnectFailure -= HandleTapjoyConnectFailed;
			
			Tapjoy.SetUserID(m_DataVO.UserID);
			
			m_Placements = new Dictionary<string, TJPlacement>();
			TJPlacement.OnRequestSuccess += HandleOnRequestSuccess;
			TJPlacement.OnRequestFailure += HandleOnRequestFailure;
			
			// Each key is created and requested once; a duplicate key makes Dictionary.Add throw
			// and stops the loop.
			for (int i = 0; i < m_DataVO.Placements.Count; i++)
			{
				string key = m_DataVO.Placements[i];
				TJPlacement placement = TJPlacement.CreatePlacement(key);
				m_Placements.Add(key, placement);
				placement.RequestContent();
			}
		}

		private void HandleTapjoyConnectFailed()
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Connect Failed");
			Tapjoy.OnConnectSuccess -= HandleTapjoyConnectSuccess;
			Tapjoy.OnConnectFailure -= HandleTapjoyConnectFailed;
			
			// From here on IsAdAvailable returns false.
			IsEnabled = false;
		}
		
		private void HandleOnRequestFailure(TJPlacement placement, string error)
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Request Content Failed on " + placement.GetName() + " with error " + error);
			// Only a failure for the placement ShowAd is waiting on matters; it ends the wait and
			// reports failure.
			if (m_PendingPlacement != null && m_PendingPlacement.GetName() == placement.GetName())
			{
				TJPlacement.OnContentReady -= HandleOnContentReady;
				m_PendingPlacement = null;
				DispatchFailure();
			}
		}
		
		private void HandleOnRequestSuccess(TJPlacement placement)
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Request Content Success on " + placement.GetName());
			// A successful request that leaves the pending placement with no content available
			// also ends the wait with a failure.
			if (m_PendingPlacement != null && m_PendingPlacement.GetName() == placement.GetName() && placement.IsContentAvailable() == false)
			{
				TJPlacement.OnContentReady -= HandleOnContentReady;
				m_PendingPlacement = null;
				DispatchFailure();
			}
		}
		
		internal override bool IsAdAvailable(AdNetworkContextVO _context)
		{
			TapjoyAdNetworkContextVO tapjoyContext = (TapjoyAdNetworkContextVO) _context;
			TJPlacement placement = GetPlacement(tapjoyContext.Placement);
			// Checks IsContentAvailable, while ShowAd needs IsContentReady; content that is
			// available but not ready makes ShowAd wait for OnContentReady.
			return (IsEnabled && placement != null && placement.IsContentAvailable() == true);
		}
		
		internal override void ShowAd(AdNetworkContextVO _context)
		{
			base.ShowAd(_context);
			TapjoyAdNetworkContextVO tapjoyContext = (TapjoyAdNetworkContextVO) _context;
			
			TJPlacement placement = GetPlacement(tapjoyContext.Placement);
			
			if (placement.IsContentReady() == false)
			{
				// OnContentReady is static, so the handler ignores placements other than the
				// pending one.
				m_PendingPlacement = placement;
				TJPlacement.OnContentReady += HandleOnContentReady;	
			}
			else
			{
				ShowContent(placement);
			}
		}
		
		private void HandleOnContentReady(TJPlacement placement)
		{
			if (m_PendingPlacement == null || m_PendingPlacement.GetName() != placement.GetName())
			{
				return;
			}
			// Pending state is cleared before showing, so a later ready event for the same
			// placement is ignored.
			m_PendingPlacement = null;
			TJPlacement.OnContentReady -= HandleOnContentReady;	
			ShowContent(placement);
		}
		
		private void ShowContent(TJPlacement placement)
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - ShowContent with IsContentAvailable? " + placement.IsContentAvailable() + " IsContentReady? " + placement.IsContentReady());
			// Content that is not ready here is reported as a failure rather than waited on again.
			if (placement.IsContentReady() == true)
			{
				// Exit is dispatched before the show starts; the three handlers below stay
				// attached only until dismiss or video error.
				DispatchExitExperience();
				Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Showing Content");
				TJPlacement.OnContentDismiss += HandleOnContentDismiss;	
				TJPlacement.OnContentShow += HandleOnContentShow;	
				TJPlacement.OnVideoError += HandleOnVideoError;
				placement.ShowContent();
			}
			else
			{
				DispatchFailure();
			}
		}
		
		private void HandleOnContentDismiss(TJPlacement placement)
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Content Dismiss with placement " + placement.GetName());
			// Requests fresh content so the placement can be shown again later.
			placement.RequestContent();
			TJPlacement.OnContentDismiss -= HandleOnContentDismiss;	
			TJPlacement.OnContentShow -= HandleOnContentShow;	
			TJPlacement.OnVideoError -= HandleOnVideoError;
			DispatchSuccess();
		}
		
		private void HandleOnContentShow(TJPlacement placement)
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Content Show with placement " + placement.GetName());
			// Starts loading the next content as soon as this one begins showing.
			placement.RequestContent();
		}

		private void HandleOnVideoError(TJPlacement placement, string errorMessage)
		{
			Debug.Log("[AD NETWORK PROVIDER : TAPJOY] - Video Error " + errorMessage + " on " + placement.GetName());
			TJPlacement.OnContentDismiss -= HandleOnContentDismiss;	
			TJPlacement.OnContentShow -= HandleOnContentShow;	
			TJPlacement.OnVideoError -= HandleOnVideoError;
			DispatchFailure();
		}

		private TJPlacement GetPlacement(string placementTag)
		{
			TJPlacement placement = null;
			
			if (m_Placements != null && m_Placements.ContainsKey(placementTag))
			{
				placement =  m_Placements[placementTag];
			}
			
			return placement;
		}
	}
}
