/*
 * Drives a native Android privacy-preferences library through Unity's Java bridge, and does
 * nothing when disabled or when not running on Android. The enabled flag is fixed at construction.
 * InitSDK must run first: it creates the Java class handle that ShowPreferences and Dispose need,
 * and they return early while that handle is null. Every native call receives Unity's current
 * activity, fetched from UnityPlayer just for that call. Dispose shuts the native side down and
 * clears the handle, so later calls return without effect.
 */
using System;
using UnityEngine;

/// <summary>
///-Description: Allows us to utilize the TRUSTe SDK in Unity.
/// </summary>

namespace DRAVAVAN.Common.TRUSTe
{

    public class TRUSTeSDK : IDisposable
    {

        public const string ENDPOINT_STAGING = "STAGING";
        public const string ENDPOINT_PROD = "PROD";

        /* PRIVATE VARS
		 * ----------------------------------------------------------------------------------------------------------------- */
        private AndroidJavaClass m_AJC_TRUSTe;
        /// <summary>
        /// Set only through the private setter in the constructor, so it cannot change for the life
        /// of the instance.
        /// </summary>
        private bool m_IsEnabled;

        /* CONSTRUCTOR
		 * ----------------------------------------------------------------------------------------------------------------- */

        public TRUSTeSDK(bool _isEnabled)
        {
            IsEnabled = _isEnabled;
        }

        /* GETTERS / SETTERS
		 * ----------------------------------------------------------------------------------------------------------------- */

        public bool IsEnabled
        {
            get
            {
                return m_IsEnabled;
            }

            private set
            {
                m_IsEnabled = value;
            }
        }

        /* PUBLIC FUNCTIONS
		 * ----------------------------------------------------------------------------------------------------------------- */

        public void InitSDK(string _accessToken, string _appId, string _refreshToken, string _returnURL, string _endPoint, string _signedClientId, bool _hasClientPrefUrl)
        {
            // Returning here leaves m_AJC_TRUSTe null, which in turn makes ShowPreferences and
            // Dispose return early.
            if (!IsEnabled || Application.platform != RuntimePlatform.Android)
                return;

            m_AJC_TRUSTe = new AndroidJavaClass("com.truste.unity.TRUSTe");

            // The using blocks release the Java references to UnityPlayer and the activity as soon
            // as the static call returns.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    m_AJC_TRUSTe.CallStatic("InitSDK", currentActivity, _accessToken, _appId, _refreshToken, _returnURL, _endPoint, _signedClientId, _hasClientPrefUrl);
            }
        }

        public void ShowPreferences()
        {
            // The null check means that calling this before InitSDK, or after Dispose, does
            // nothing.
            if (!IsEnabled || Application.platform != RuntimePlatform.Android || m_AJC_TRUSTe == null)
                return;

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    m_AJC_TRUSTe.CallStatic("ShowPreferences", currentActivity);
            }
        }

        /* INHERITED METHODS
		 * ----------------------------------------------------------------------------------------------------------------- */

        public void Dispose()
        {
            if (!IsEnabled || Application.platform != RuntimePlatform.Android || m_AJC_TRUSTe == null)
                return;

            // The native shutdown has to run while the handle still exists, because the handle is
            // what makes the call.
            m_AJC_TRUSTe.CallStatic("DisposeSDK");

            m_AJC_TRUSTe.Dispose();
            // Clearing the handle makes any further Dispose or ShowPreferences call return at the
            // guard.
            m_AJC_TRUSTe = null;
        }
    }
}
