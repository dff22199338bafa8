/*
 * Asks Android, through a static Java bridge class, to check or request permissions and re-raises
 * the answers as its own events. The constructor creates a persistent GameObject holding the
 * listener that receives the replies, and on Android it caches the current Unity activity. Each
 * call creates a fresh handle to the bridge class, and the matching result handler disposes that
 * handle before re-raising the event. Off Android no Java is called, and results are simulated as
 * granted.
 */
using System;
using System.Collections.Generic;
using Altetia.Core;
using UnityEngine;

namespace Altetia.Android.Permissions
{
	public class AndroidOSPermissionsManager : KAbstractDisposable
	{
		private const string JAVA_CLASS_NAME = "com.altetia.utils.AndroidPermissionsUnityBridgeActivity";
		private const string CHECK_PERMISSIONS_NAME = "CheckPermissions";
		private const string REQUEST_PERMISSIONS_NAME = "RequestPermissions";

		private AndroidJavaClass m_UnityJavaClass;
		private AndroidJavaObject m_UnityJavaActivity;

		/// <summary>
		/// Handle to the bridge class for the call in progress. Each CheckPermissions or
		/// RequestPermissions call replaces it, and it is released when a result arrives or when
		/// the manager is disposed.
		/// </summary>
		private AndroidJavaClass m_AndroidPermissionsActivity;

		private GameObject m_EventListenerGO;
		private AndroidOSPermissionEventListener m_EventListener;

		public event EventHandler<AndroidOSPermissionsEventArgs> OnCheckPermissionsResult;
		public event EventHandler<AndroidOSPermissionsEventArgs> OnRequestPermissionsResult;

		public AndroidOSPermissionsManager()
		{
			m_EventListenerGO = new GameObject("[Android OS Permissions Listener]");
			// Kept across scene loads so that a reply arriving after a scene change still finds
			// its listener.
			UnityEngine.Object.DontDestroyOnLoad(m_EventListenerGO);

			m_EventListener = m_EventListenerGO.AddComponent<AndroidOSPermissionEventListener>();
			m_EventListener.OnCheckPermissionsResult += HandleOnCheckPermissionsResult;
			m_EventListener.OnRequestPermissionsResult += HandleOnRequestPermissionsResult;

			// Java interop is attempted only on a device. Elsewhere the activity fields stay null.
			if (Application.platform == RuntimePlatform.Android) {
				m_UnityJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				m_UnityJavaActivity = m_UnityJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}

		protected override void DisposeSelf()
		{
			if (m_UnityJavaActivity != null) {
				m_UnityJavaActivity.Dispose();
				m_UnityJavaActivity = null;
			}
			if (m_UnityJavaClass != null) {
				m_UnityJavaClass.Dispose();
				m_UnityJavaClass = null;
			}
			if (m_AndroidPermissionsActivity != null ) {
				m_AndroidPermissionsActivity.Dispose();
				m_AndroidPermissionsActivity = null;
			}
			if (m_EventListener != null) { 
				m_EventListener.Dispose();
				m_EventListener = null;
				m_EventListenerGO = null;
			}
			OnCheckPermissionsResult = null;
			OnRequestPermissionsResult = null;

			base.DisposeSelf();
		}

		private void HandleOnCheckPermissionsResult(object sender, AndroidOSPermissionsEventArgs e)
		{
			// The handle is released before dispatching. If a subscriber starts another check, it
			// gets a fresh handle that is not disposed afterwards.
			if (m_AndroidPermissionsActivity != null) { 
				m_AndroidPermissionsActivity.Dispose();
				m_AndroidPermissionsActivity = null;
			}
			OnCheckPermissionsResult.Dispatch(this, e);
		}

		private void HandleOnRequestPermissionsResult(object sender, AndroidOSPermissionsEventArgs e)
		{
			if (m_AndroidPermissionsActivity != null) {
				m_AndroidPermissionsActivity.Dispose();
				m_AndroidPermissionsActivity = null;
			}
			OnRequestPermissionsResult.Dispatch(this, e);
		}

		public void CheckPermissions(params string[] _permissions)
		{
			if (Application.platform == RuntimePlatform.Android) {
				m_AndroidPermissionsActivity = new AndroidJavaClass(JAVA_CLASS_NAME);
				// Permission names are joined with '&', the same separator the listener splits
				// replies on. The listener's GameObject name is passed so the Java side can
				// address its reply to it.
				m_AndroidPermissionsActivity.CallStatic(CHECK_PERMISSIONS_NAME, m_UnityJavaActivity, string.Join("&", _permissions), m_EventListenerGO.name);
			} else { 
				FakeCheckReturn(_permissions);
			}
		}

		public void RequestPermissions(params string[] _permissions)
		{
			if (Application.platform == RuntimePlatform.Android) {
				m_AndroidPermissionsActivity = new AndroidJavaClass(JAVA_CLASS_NAME);
				m_AndroidPermissionsActivity.CallStatic(REQUEST_PERMISSIONS_NAME, m_UnityJavaActivity, string.Join("&", _permissions), m_EventListenerGO.name);
			} else { 
				FakeRequestReturn(_permissions);
			}
		}

		private void FakeCheckReturn(string[] _permissions)
		{
			// Raised synchronously, inside the CheckPermissions call.
			OnCheckPermissionsResult.Dispatch(this, new AndroidOSPermissionsEventArgs(BuildFakePermissions(_permissions)));
		}

		private void FakeRequestReturn(string[] _permissions)
		{
			OnRequestPermissionsResult.Dispatch(this, new AndroidOSPermissionsEventArgs(BuildFakePermissions(_permissions)));
		}

		/// <summary>
		/// Every name is reported as granted with no rationale needed. For example, ("a","b") gives
		/// two granted entries, and an empty array gives an empty list.
		/// </summary>
		private List<AndroidPermission> BuildFakePermissions(string[] _permissions)
		{
			var finalLength = _permissions.Length;
			AndroidPermission andoridPermission;
			var permissions = new List<AndroidPermission>();
			for (int i = 0; i < finalLength; i++) {
				andoridPermission = new AndroidPermission();
				andoridPermission.Name = _permissions[i];
				andoridPermission.IsGranted = true;
				andoridPermission.RequiresRationale = false;
				permissions.Add(andoridPermission);
			}
			return permissions;
		}
	}
}
