/*
 * Carries the parsed or simulated permission results sent with check and request events.
 */
using System;
using System.Collections.Generic;

namespace Altetia.Android.Permissions
{
	public class AndroidOSPermissionsEventArgs : EventArgs
	{
		public List<AndroidPermission> Permissions;

		public AndroidOSPermissionsEventArgs(List<AndroidPermission> _permissions)
		{
			Permissions = _permissions;
		}
	}
}
