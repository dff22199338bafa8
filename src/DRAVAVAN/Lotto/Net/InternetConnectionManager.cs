/*
 * Watches the device's network reachability once per update and raises OnConnectionLost or
 * OnConnectionRestored only when the state changes between updates. A lazily created shared
 * instance owns an UpdateHandle. StartMonitoringConnection hooks the per-update handler and
 * StopMonitoringConnection unhooks it. Disposal releases the handle and clears both events.
 */
using System;
using Altetia.Core;
using Altetia.DelayedExecution;
using UnityEngine;

namespace DRAVAVAN.Lotto.Net
{
	public class InternetConnectionManager : KAbstractDisposable
	{
		/// <summary>
		/// Created on the first access to Instance; the constructor is also public, so further
		/// instances can exist.
		/// </summary>
		private static InternetConnectionManager sz_instance;
		
		public event EventHandler OnConnectionLost;
		public event EventHandler OnConnectionRestored;
		
		private bool m_IsConnectedToInternet;
		private UpdateHandle m_UpdateHandle;
		
		public static InternetConnectionManager Instance
		{
			get
			{
				if( sz_instance == null )
				{
					sz_instance = new InternetConnectionManager();
				}
				
				return sz_instance;
			}
		}
		
		public InternetConnectionManager()
		{
			m_UpdateHandle = UpdateHandle.Create("Internet Connection Manager");
		}

		public bool IsConnectedToInternet
		{
			get 
			{ 
				// Each read polls Application.internetReachability again; the cached state is
				// updated only by the update handler.
				return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}
		
		public UpdateHandle UpdateHandle
		{
			get{ return m_UpdateHandle; }
		}
		
		public void StartMonitoringConnection()
		{
			// Because the state starts as connected, a device that is offline on the first update
			// raises OnConnectionLost once.
			m_IsConnectedToInternet = true;
			
			m_UpdateHandle.OnUpdate += HandleOnUpdate;
		}
		
		public void StopMonitoringConnection()
		{
			if( m_UpdateHandle != null )
			{
				m_UpdateHandle.OnUpdate -= HandleOnUpdate;
			}
		}
		
		private void HandleOnUpdate( object _sender, EventArgs _args )
		{			
			// The cached value holds the state seen on the previous update.
			bool wasConnected = m_IsConnectedToInternet;
			bool isConnected = IsConnectedToInternet;
			m_IsConnectedToInternet = isConnected;
			
			// Example: offline on the previous update and now reachable over LAN, so the restored
			// event fires. Two updates in the same state fire nothing.
			if( !wasConnected && isConnected )
			{
				Debug.Log("Kicking off Restored");
				OnConnectionRestored.Dispatch(this);
			}
			else if( wasConnected && !isConnected )
			{
				Debug.Log("Kicking off Disconnected");
				OnConnectionLost.Dispatch(this);
			}
		}
		
		protected override void DisposeSelf()
		{
			if( m_UpdateHandle != null )
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}
			
			StopMonitoringConnection();
			
			OnConnectionLost = null;
			OnConnectionRestored = null;
			
			base.DisposeSelf();
		}
	}
}
