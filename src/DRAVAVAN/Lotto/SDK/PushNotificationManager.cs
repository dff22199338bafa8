/*
 * Buffers push payloads fetched from an Android Java helper into per-key FIFO queues that the game
 * can peek, drain or enumerate. The key list is fixed at construction. RefreshNotifications pulls
 * pending payloads for every key, and ClearNotifications wipes both the native store and the local
 * queues. When the manager is disabled or running in the macOS or Windows editor, the Java classes
 * are never created. Every query then returns an empty string, null or false, so callers must
 * handle those results.
 */
using DRAVAVAN.Common.SDK;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Altetia.Content;
using DRAVAVAN.Lotto.UI;
using DRAVAVAN.Common.AdNetworks;


namespace DRAVAVAN.Lotto.SDK
{
	public class PushNotificationManager : BasePCHSDKManager
	{
		#region member variables

		private AndroidJavaClass cls_DRAVAVANPushUtils;
		private AndroidJavaClass cls_mainActivity;
		private Dictionary<string, Queue<string>> m_PendingNotifications;
		private string[] m_NotificationKeys;
		#endregion

		#region constructor

		public PushNotificationManager (bool _isEnabled, params string[] _keys)
			: base (_isEnabled)
		{
			m_NotificationKeys = _keys;
			m_PendingNotifications = new Dictionary<string, Queue<string>> ();

			if (! IsEnabled || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				return;

			cls_DRAVAVANPushUtils = new AndroidJavaClass ("com.dravavan.common.DRAVAVANPushUtils");
			cls_mainActivity = new AndroidJavaClass("com.dravavan.lotto.DRAVAVANLottoMainActivity");
		}

		#endregion

		#region override functions

		protected override void DisposeSelf()
		{
			if (cls_DRAVAVANPushUtils != null)
			{
				cls_DRAVAVANPushUtils.Dispose();
				cls_DRAVAVANPushUtils = null;
			}

			if (m_PendingNotifications != null)
			{
				m_PendingNotifications.Clear();
				m_PendingNotifications = null;
			}

			base.DisposeSelf();	
		}
		
		#endregion


		public string RemoveNotification(string _key)
		{
			if (! IsEnabled || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				return string.Empty;

			if(m_PendingNotifications.ContainsKey(_key))
			{
				// The oldest payload is dequeued first. A key whose queue empties is removed, so
				// every key in the dictionary always holds at least one payload.
				var nextPayload = m_PendingNotifications[_key].Dequeue();
				if(m_PendingNotifications[_key].Count == 0)
				{
					m_PendingNotifications.Remove(_key);
				}
				return nextPayload;
			}


			return string.Empty;
		}


		public string PeekForNotification(string _key)
		{
			if (! IsEnabled || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				return string.Empty;

			if(m_PendingNotifications.ContainsKey(_key) && m_PendingNotifications[_key].Count > 0)
			{
				return m_PendingNotifications[_key].Peek();
			}
			return string.Empty;
		}

		private void AddPendingNotification(string key, string payload)
		{
			if(!m_PendingNotifications.ContainsKey(key))
			{
				m_PendingNotifications.Add(key, new Queue<string>());
			}
			m_PendingNotifications[key].Enqueue(payload);
		}

		/// <summary>
		/// Returns the queue's live enumerator, or null when the key has no payloads. As with any
		/// Queue enumerator, changing that key's queue during enumeration makes its next move
		/// throw.
		/// </summary>
		public IEnumerator<string> GetNotifcationsForKey(string _key)
		{
			if (! IsEnabled || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				return null;

			if(m_PendingNotifications.ContainsKey(_key))
			{
				return m_PendingNotifications[_key].GetEnumerator();
			}
			return null;
		}

		public bool HasNext(string _key)
		{
			if (! IsEnabled || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				return false;

			return m_PendingNotifications.ContainsKey(_key) && m_PendingNotifications[_key].Count > 0;
		}

		public void RefreshNotifications()
		{
			if (! IsEnabled || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				return;

			for(var index = 0; index < m_NotificationKeys.Length; ++index)
			{
				string key = m_NotificationKeys[index];
				// Keeps calling the helper until it returns null or empty, appending each result
				// to that key's queue in the order received.
				var payload = cls_DRAVAVANPushUtils.CallStatic<string>("GetLeanplumPushPayload", key);
				while(!string.IsNullOrEmpty(payload))
				{
					AddPendingNotification(key, payload);
					payload = cls_DRAVAVANPushUtils.CallStatic<string>("GetLeanplumPushPayload", key);
				}
			}
		}

		public void ClearNotifications()
		{
			if (! IsEnabled || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				return;

			// Deletes the native stored payloads and clears shown notifications through the main
			// activity, then empties the local queues.
			cls_DRAVAVANPushUtils.CallStatic("DeleteLeanplumPushPayload");
			cls_mainActivity.CallStatic("clearNotifications");
			m_PendingNotifications.Clear();
		}
	}
}
