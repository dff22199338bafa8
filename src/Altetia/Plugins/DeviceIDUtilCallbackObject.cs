/*
 * Holds one callback that receives a device ID string. Init stores it, HandleDeviceIDAcquired
 * forwards each ID to it when one is set, and disposal drops it so later IDs are ignored.
 */
using Altetia.Core;
using System;
using UnityEngine;

namespace Altetia.Plugins
{
	internal class DeviceIDUtilCallbackObject : KMonoBehaviour
	{
		private Action<string> m_DeviceIDCallback;
		
		public DeviceIDUtilCallbackObject()
			: base()
		{
		}
		
		// ------------------------------------------------------
		// PUBLIC METHODS
		// ------------------------------------------------------
		public void Init(Action<string> _deviceIDCallback)
		{
			m_DeviceIDCallback = _deviceIDCallback;
		}
		
		public void HandleDeviceIDAcquired(string _deviceID)
		{
			if (m_DeviceIDCallback != null) m_DeviceIDCallback(_deviceID);
		}
		
		// ------------------------------------------------------
		// INTERNAL
		// ------------------------------------------------------

		protected override void DisposeSelf()
		{
			// Cleared before base disposal so this object no longer references the callback or its
			// target.
			m_DeviceIDCallback = null;
			base.DisposeSelf();
		}
	}
}
