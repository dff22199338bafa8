/*
 * Starts Leanplum and reports the outcome through OnInitSuccess or OnInitFailed. After that, it
 * forwards events, user attributes and custom-message calls to Leanplum. Init registers handlers
 * for Leanplum's Started and VariablesChanged events and arms a timeout. The manager becomes
 * available only once both events have fired; a failed start or the timeout reports failure
 * instead. IsAvailable starts false, so CanUse drops any tracking or attribute call made before
 * success. Custom messages go through a LeanplumCustomMessageManager component created in Init,
 * and its received events are re-raised here.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Altetia.Core;
using Altetia.DelayedExecution;

using LeanplumSDK;

using DRAVAVAN.Common.Tracking;

namespace DRAVAVAN.Common.SDK
{
	public class LeanplumManager : BasePCHSDKManager, ITrackableSDK
	{
		/// <summary>
		/// Seconds Init waits for both Started and VariablesChanged before OnTimeout reports
		/// failure.
		/// </summary>
		private const float LEANPLUM_START_TIMEOUT = 5f;
		
		/// <summary>
		/// Static, so it is shared by every instance; it is set only on a successful start.
		/// </summary>
		private static bool sz_HasCalledStart;
		
		private bool m_HaveVariablesChanged;
		private bool m_HasStarted;
		
		private UpdateHandle m_UpdateHandle;
		
		private GameObject m_CustomMessageGO;
		private LeanplumCustomMessageManager m_CustomMessageManager;

		public LeanplumManager (bool _isEnabled) : base (_isEnabled)
		{
			// Availability is earned through Init, so a new manager starts unavailable, unlike the
			// base default of true.
			IsAvailable = false;
		}
		
		public event EventHandler OnInitSuccess;
		public event EventHandler OnInitFailed;
		public event EventHandler<LeanplumCustomMessageEventArgs> OnCustomMessageReceived;
		
		public void Init(string _appVersion, string _appID, string _prodKey, string _deviceID, string _gcmSenderID, List<LPDefineActionVO> _customMessages)
		{
			// If the manager is already available or is disabled, success is reported at once
			// without starting Leanplum, so callers waiting on OnInitSuccess still proceed.
			if (IsAvailable || !IsEnabled)
			{
				OnInitSuccess.Dispatch (this);
				return;
			}

			if(LeanplumUnityHelper.Instance != null)
			{
				UnityEngine.Object.DontDestroyOnLoad(LeanplumUnityHelper.Instance);
			}

			// The editor uses the native C# Leanplum implementation, while device builds use the
			// Android one.
			if(Application.isEditor)
			{
				LeanplumFactory.SDK = new LeanplumNative();
			}
			else
			{
				LeanplumFactory.SDK = new LeanplumAndroid();
			}
			
			SocketUtilsFactory.Utils = new SocketUtils();
			
			Leanplum.SetAppVersion(_appVersion);
			
			Leanplum.SetAppIdForProductionMode(_appID, _prodKey);
			
			Leanplum.SetDeviceId(_deviceID);
			
			Leanplum.SetGcmSenderId(_gcmSenderID);

			// Whichever outcome comes first disposes this handle: CheckForAvailable, a failed
			// start, or OnTimeout itself.
			m_UpdateHandle = UpdateHandle.Create ("Leanplum Start Timeout");
			m_UpdateHandle.CallLaterSeconds(LEANPLUM_START_TIMEOUT, OnTimeout);

			m_CustomMessageGO = new GameObject("LeanplumCustomMessageManager");
			m_CustomMessageManager = m_CustomMessageGO.AddComponent<LeanplumCustomMessageManager>();
			m_CustomMessageManager.OnCustomMessageReceived += HandleCustomMessageReceived;

			// Each custom action is defined through the Java bridge before Leanplum.Start; a null
			// list throws here.
			foreach(LPDefineActionVO customMessage in _customMessages)
			{
				m_CustomMessageManager.DefineLeanplumAction(customMessage);
			}

			Leanplum.VariablesChanged += HandleVariablesChanged;

			Leanplum.Started += HandleStarted;
			Leanplum.Start();
		}

		/// <summary>
		/// Unsubscribes itself so only the first VariablesChanged counts, then checks whether
		/// Started has also succeeded.
		/// </summary>
		private void HandleVariablesChanged()
		{
			Leanplum.VariablesChanged -= HandleVariablesChanged;

			m_HaveVariablesChanged = true;

			CheckForAvailable ();
		}

		/// <summary>
		/// On success, marks the manager started and checks availability. On failure, cancels the
		/// timeout and reports failure.
		/// </summary>
		private void HandleStarted(bool _success)
		{
			Leanplum.Started -= HandleStarted;

			if(_success == true)
			{
				m_HasStarted = true;
				sz_HasCalledStart = true;

				CheckForAvailable();
			}
			else
			{
				m_HasStarted = false;

				if(m_UpdateHandle != null)
				{
					m_UpdateHandle.Dispose ();
					m_UpdateHandle = null;
				}

				OnInitFailed.Dispatch (this);
			}
		}

		/// <summary>
		/// Either handler may fire first. For example, Started(true) followed by VariablesChanged
		/// leaves the manager unavailable after the first call. The second call then disposes the
		/// timeout, sets IsAvailable and raises OnInitSuccess.
		/// </summary>
		private void CheckForAvailable()
		{
			if(m_HasStarted == true && m_HaveVariablesChanged == true)
			{
				m_UpdateHandle.Dispose ();
				m_UpdateHandle = null;

				IsAvailable = true;
				OnInitSuccess.Dispatch (this);
			}
		}

		/// <summary>
		/// Runs only if no earlier outcome disposed the handle. It detaches both Leanplum handlers
		/// so a late event cannot report success after this failure.
		/// </summary>
		private void OnTimeout()
		{
			m_UpdateHandle.Dispose ();
			m_UpdateHandle = null;

			Leanplum.VariablesChanged -= HandleVariablesChanged;
			Leanplum.Started -= HandleStarted;

			IsAvailable = false;
			OnInitFailed.Dispatch (this);
		}
		
		/// <summary>
		/// For example, TrackEvent("Login") with no params sends a new dictionary holding only
		/// Platform, set to the platform name such as Android.
		/// </summary>
		public void TrackEvent (string _event, Dictionary<string, object> _params = null)
		{
			if(!CanUse())
			{
				return;
			}
			
			Debug.Log ("[TRACKING LEANPLUM] - "+_event);

			if (_params == null)
			{
				_params = new Dictionary<string, object>();
			}
			// Adds to the caller's own dictionary; if it already holds a Platform key, Add throws
			// ArgumentException.
			_params.Add("Platform", Application.platform.ToString());

			Leanplum.Track(_event, _params);
		}
		
		public void SetUserAttribute(string _key, string _value)
		{
			if(!CanUse())
			{
				return;
			}

			Dictionary<string, object> attrs = new Dictionary<string, object>();
			attrs.Add(_key, _value);
			
			Leanplum.SetUserAttributes(attrs);
		}
		
		public void SetUserAttributes(Dictionary<string, object> _attributes)
		{
			if(!CanUse())
			{
				return;
			}
			
			Leanplum.SetUserAttributes(_attributes);
		}
		
		public void SetUserID(string _userID)
		{
			if(!CanUse())
			{
				return;
			}
			
			Leanplum.SetUserId(_userID);
		}

		private void HandleCustomMessageReceived(object sender, LeanplumCustomMessageEventArgs e)
		{
			OnCustomMessageReceived.Dispatch (this, e);
		}

		/// <summary>
		/// Marks the manager unavailable first so CanUse drops any call after disposal, then
		/// cancels the timeout and detaches the Leanplum handlers.
		/// </summary>
		protected override void DisposeSelf ()
		{
			IsAvailable = false;

			if(m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose ();
				m_UpdateHandle = null;
			}

			// Detaching is wrapped so that an exception from Leanplum's event accessors is logged
			// instead of stopping the rest of disposal.
			try
			{
				Leanplum.VariablesChanged -= HandleVariablesChanged;
				Leanplum.Started -= HandleStarted;
			}
			catch(Exception _e)
			{
				Debug.Log ("Leanplum manager exception: "+_e.Message);
			}

			// Only the component is disposed here; the GameObject reference is simply cleared.
			if(m_CustomMessageManager != null)
			{
				m_CustomMessageManager.Dispose ();
				m_CustomMessageManager = null;
				m_CustomMessageGO = null;
			}

			OnCustomMessageReceived = null;
			OnInitSuccess = null;
			OnInitFailed = null;

			base.DisposeSelf ();
		}
		
		//	LEANPLUM CUSTOM MESSAGES        LEANPLUM CUSTOM MESSAGES        LEANPLUM CUSTOM MESSAGES        LEANPLUM CUSTOM MESSAGES        LEANPLUM CUSTOM MESSAGES
		
		public string GetContextString(string _contextName, string _stringName)
		{
			// These custom-message methods delegate directly with no CanUse check. Init must have
			// created the component first, because until then m_CustomMessageManager is null.
			return m_CustomMessageManager.GetContextString(_contextName, _stringName);
		}
		
		public string GetContextFile(string _contextName, string _fileName)
		{
			return m_CustomMessageManager.GetContextFile(_contextName, _fileName);
		}
		
		public int GetContextInt(string _contextName, string _intName)
		{
			return m_CustomMessageManager.GetContextInt(_contextName, _intName);
		}
		
		public float GetContextFloat(string _contextName, string _floatName)
		{
			return m_CustomMessageManager.GetContextFloat(_contextName, _floatName);
		}
		
		public bool GetContextBool(string _contextName, string _boolName)
		{
			return m_CustomMessageManager.GetContextBool(_contextName, _boolName);
		}
		
		public Color GetContextColor(string _contextName, string _colorName)
		{
			return m_CustomMessageManager.GetContextColor(_contextName, _colorName);
		}
		
		public void RunContextAction(string _contextName, string _actionName)
		{
			m_CustomMessageManager.RunContextAction(_contextName, _actionName);
		}
		
		public void RunContextTrackedAction(string _contextName, string _actionName)
		{
			m_CustomMessageManager.RunContextTrackedAction(_contextName, _actionName);
		}
		
		public void MuteFutureMessagesOfSameKind(string _contextName)
		{
			m_CustomMessageManager.MuteFutureMessagesOfSameKind(_contextName);
		}
		
		public void ReleaseContext(string _contextName)
		{
			m_CustomMessageManager.ReleaseContext(_contextName);
		}
	}
}
