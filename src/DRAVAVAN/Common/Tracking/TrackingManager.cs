using Altetia.Core;
using System;
using System.Collections.Generic;

/// <summary>
///-Description:
/// This class is used to report tracking events
/// using configurable trackable SDKs.
/// </summary>

namespace DRAVAVAN.Common.Tracking {

	/// <summary>
	/// Holds tracking SDKs by key and forwards each event only to the SDKs whose keys the caller
	/// names.
	/// </summary>
	public class TrackingManager: KAbstractDisposable {

		/* PRIVATE VARS
		 * ----------------------------------------------------------------------------------------------------------------- */
		private Dictionary<string, ITrackableSDK> m_TrackingSDKs;

		/* CONSTRUCTOR
		 * ----------------------------------------------------------------------------------------------------------------- */
		public TrackingManager() {
			m_TrackingSDKs = new Dictionary<string, ITrackableSDK>();
		}

		/* PUBLIC FUNCTIONS
		 * ----------------------------------------------------------------------------------------------------------------- */

		/// <summary>
		/// Registers the tracking SDK.
		/// </summary>
		/// <param name="_sdk">Sdk.</param>
		/// <param name="_key">A unique key to identify the SDK instance.</param>
		public void RegisterTrackableSDK(string _key, ITrackableSDK _sdk) {
			// Registering a duplicate key throws instead of overwriting, so the SDK registered
			// first stays in place.
			if (m_TrackingSDKs.ContainsKey(_key))
				throw new Exception("[Tracking Manager] - ERROR - " +
									 "Tried to add ITrackable SDK " + _sdk + " " +
									 "with key " + _key + " but there is already one.");
			
			m_TrackingSDKs.Add(_key, _sdk);
		}

		/// <summary>
		/// Tracks the event.
		/// </summary>
		/// <param name="_event">Event Name.</param>
		/// <param name="_params">Event Descriptive Parameters As Key / Value.</param>
		/// <param name="_trackableSDKSToUse">Keys of the registered SDKs to use.</param>
		public void TrackEvent(string _event, Dictionary<string, System.Object> _params, params string[] _trackableSDKSToUse) {
			int i = 0;
			int l = _trackableSDKSToUse.Length;

			// Keys that were never registered are skipped silently, and passing no keys tracks
			// nothing.
			for (i = 0; i < l; i++) {
				string key = _trackableSDKSToUse [i];

				if (m_TrackingSDKs.ContainsKey(key)) {
					ITrackableSDK sdk = m_TrackingSDKs [key];
					sdk.TrackEvent (_event, _params);
				}
			}
		}

		/// <summary>
		/// Disposes all registered SDKs.
		/// </summary>
		protected override void DisposeSelf() {
			// The registered SDKs are disposed once, and the dictionary is then nulled, so any
			// register or track call after disposal throws.
			if (m_TrackingSDKs != null) {
				foreach(KeyValuePair<string, ITrackableSDK> _entry in m_TrackingSDKs)
					_entry.Value.Dispose();

				m_TrackingSDKs = null;
			}

			base.DisposeSelf ();
		}
	}

}
