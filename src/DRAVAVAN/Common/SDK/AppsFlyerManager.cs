/*
 * Wraps the AppsFlyer SDK. On Android and iOS, Init starts tracking and asks for conversion data.
 * OnConversionDataChecked is raised when that data arrives or fails, or through a delayed call
 * when the manager is disabled or runs on another platform. The parsed conversion data feeds the
 * EncSSO, Status and PromoKey getters, which return null before data arrives or when their key is
 * absent. TrackEvent and SetUserID reach the SDK only when CanUse passes on Android or iOS.
 */
using Altetia.DelayedExecution;
using Altetia.Data;
using DRAVAVAN.Common.Tracking;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRAVAVAN.Common.SDK
{
	public class AppsFlyerManager : BasePCHSDKManager, ITrackableSDK
	{
		#region Constants
		
		private const string PARAM_STATUS = "af_status";
		private const string PARAM_ENC_SSO = "encsso";
		private const string PARAM_PROMO_KEY = "promo-key";
		private const string STATUS_ORGANIC = "Organic";

		#endregion
		
		#region Variables
		
		private UpdateHandle m_UpdateHandle;
		private GameObject m_GameObject;
		private AppsFlyerTrackerCallbacks m_AppsFlyerListener;
		
		/// <summary>
		/// Null until conversion data is received; a failed request leaves it null.
		/// </summary>
		private Dictionary<string, object> m_ConversionData;
		public event EventHandler OnConversionDataChecked;
		
		#endregion
		
		#region Getters & Setters
		
		public string EncSSO
		{
			get 
			{
				if (m_ConversionData != null && m_ConversionData.ContainsKey(PARAM_ENC_SSO))
				{
					return m_ConversionData[PARAM_ENC_SSO].ToString();
				}
				return null;
			}	
		}
		
		public string Status
		{
			get 
			{
				if (m_ConversionData != null && m_ConversionData.ContainsKey(PARAM_STATUS))
				{
					return m_ConversionData[PARAM_STATUS].ToString();
				}
				return null;
			}	
		}
		
		public string PromoKey
		{
			get 
			{
				if (m_ConversionData != null && m_ConversionData.ContainsKey(PARAM_PROMO_KEY))
				{
					return m_ConversionData[PARAM_PROMO_KEY].ToString();
				}
				return null;
			}	
		}
		
		#endregion
		
		#region Constructor
		
		public AppsFlyerManager(bool _isEnabled) : base(_isEnabled)
		{
			// by default we do not want to report we are available until we fully check with APSFlyer
			// This causes a performance issue in some scenarios.... Setting better default
			IsAvailable = false;
		}
		
		#endregion
		
		#region Initialization 
		
		public void Init(string _iOSDevKey, string _iOSAppID, string _androidDevKey, string _androidPackageName)
		{
			// Created even when disabled, because it schedules the delayed dispatch of
			// OnConversionDataChecked.
			m_UpdateHandle = UpdateHandle.Create("Apps Flyer Init");

			// if not enabled, just dispatch the onConversationDataChecked event
			if (!IsEnabled)
			{
				m_UpdateHandle.CallLaterFrames(1, DispatchOnConversionDataChecked);
				return;
			}
			
			// Instantiate the AppsFlyer callbacks object.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
			{
				m_GameObject = new GameObject();
				m_GameObject.name = "AppsFlyerTrackerCallbacks"; //name is important. This name is being used by the SDK to send back the iADOpened_URL message.
				GameObject.DontDestroyOnLoad(m_GameObject);
				m_AppsFlyerListener = m_GameObject.AddComponent<AppsFlyerTrackerCallbacks>();
				m_AppsFlyerListener.OnConversionDataReceivedSuccess += HandleOnConversionDataReceivedSuccess;
				m_AppsFlyerListener.OnConversionDataReceivedFailed += HandleOnConversionDataReceivedFailed;

				AppsFlyer.setAppsFlyerKey(_androidDevKey);
				AppsFlyer.setAppID(_androidPackageName);
				
				// Call for DeepLinks
				AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
				AppsFlyer.trackAppLaunch();
			}
			else
			{
				m_UpdateHandle.CallLaterFrames(1, DispatchOnConversionDataChecked);
			}
		}
		
		protected override void DisposeSelf()
		{
			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
			}
			
			base.DisposeSelf();
		}
		
		#endregion
		
		#region Dispatchers 
		
		/// <summary>
		/// Releases the update handle, which is not needed once the check is over, then raises
		/// OnConversionDataChecked with this manager as sender.
		/// </summary>
		private void DispatchOnConversionDataChecked()
		{
			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
			}
			
			EventHandlerExtensions.Dispatch(OnConversionDataChecked, this);
		}
		
		#endregion
		
		#region Event Handlers
		
		private void HandleOnConversionDataReceivedSuccess(string _conversionData)
		{
			Debug.Log("[Apps Flyer Manager] - Conversion Data Recieved");
			// Replaces any earlier conversion data with the parsed JSON object.
			m_ConversionData = SerializationUtil.DeserializeFromJSONString(_conversionData);
			DispatchOnConversionDataChecked();
		}

		private void HandleOnConversionDataReceivedFailed(string _error)
		{
			Debug.Log("[Apps Flyer Manager] - Conversion Data Failed");
			DispatchOnConversionDataChecked();
		}
		
		#endregion
		
		#region Tracking 
		
		/// <summary>
		/// Each value is converted with ToString and a Platform entry is appended; a caller key
		/// named Platform makes Dictionary.Add throw.
		/// </summary>
		public void TrackEvent(string _event, Dictionary<string, object> _params = null)
		{
			if (!CanUse()) return;
			
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) return;
			
			Debug.Log("[TRACKING APPSFLYER] - " + _event);
			Dictionary<string, string> afParams = new Dictionary<string, string>();
			
			if (_params != null)
			{
				foreach (var param in _params)
				{
					afParams.Add(param.Key, param.Value.ToString());
				}
			}

			afParams.Add("Platform", Application.platform.ToString());
			
			AppsFlyer.trackRichEvent(_event, afParams);
		}

		public void SetUserID(string _userID)
		{
			if (!CanUse()) return;
			
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) return;

			AppsFlyer.setCustomerUserID(_userID);
		}

		#endregion
	}
}
