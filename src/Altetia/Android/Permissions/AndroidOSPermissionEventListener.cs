/*
 * Turns permission results that arrive as strings into lists of AndroidPermission and raises them
 * as check or request events. The owning manager subscribes to both events and clears them when it
 * is disposed.
 */
using System;
using System.Collections.Generic;
using Altetia.Core;

namespace Altetia.Android.Permissions
{
	public class AndroidOSPermissionEventListener : KMonoBehaviour
	{
		public event EventHandler<AndroidOSPermissionsEventArgs> OnCheckPermissionsResult;
		public event EventHandler<AndroidOSPermissionsEventArgs> OnRequestPermissionsResult;

		public void OnABCheckPermissionResults(string _data)
		{
			var permissions = GetPermissionsFromData(_data);
			OnCheckPermissionsResult.Dispatch(this, new AndroidOSPermissionsEventArgs(permissions));
		}

		public void OnABRequestPermissionResults(string _data)
		{
			var permissions = GetPermissionsFromData(_data);
			OnRequestPermissionsResult.Dispatch(this, new AndroidOSPermissionsEventArgs(permissions));
		}

		/// <summary>
		/// Entries are separated by '&amp;' and each has the form 'name|granted|rationale'. For
		/// example, "a|True|False&amp;b|x" yields one permission, because "b|x" does not have three
		/// fields. Null or empty data gives an empty list.
		/// </summary>
		private List<AndroidPermission> GetPermissionsFromData(string _data)
		{
			var permissions = new List<AndroidPermission>();
			if (!string.IsNullOrEmpty(_data)) {
				string[] strs = _data.Split('&');
				for (int i = 0; i < strs.Length; i++) {
					var permissionData = strs[i];
					var splitPermission = permissionData.Split('|');
					if (splitPermission.Length == 3) {
						var permission = new AndroidPermission();
						permission.Name = splitPermission[0];
						// Convert.ToBoolean accepts "True" or "False" in any case and throws
						// FormatException on any other text.
						permission.IsGranted = Convert.ToBoolean(splitPermission[1]);
						permission.RequiresRationale = Convert.ToBoolean(splitPermission[2]);
						permissions.Add(permission);
					}
				}
			}
			return permissions;
		}

		protected override void DisposeSelf()
		{
			OnCheckPermissionsResult = null;
			OnRequestPermissionsResult = null;
			base.DisposeSelf();
		}
	}
}
