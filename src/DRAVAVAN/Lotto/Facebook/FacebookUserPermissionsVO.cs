/*
 * Reads the user's permission list from "data" and builds a dictionary keyed by permission id for
 * lookups; only the list is serialized back.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookUserPermissionsVO : KAbstractDataVO
	{
		public Dictionary<string, FacebookPermissionVO> Permissions;
		private List<FacebookPermissionVO> m_PermissionsList;

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeListVO<FacebookPermissionVO>("data", m_PermissionsList);
		}
		
		public override void DeserializeProperties()
		{
			m_PermissionsList = Serialization.DeserializeListVO<FacebookPermissionVO>("data");
			Permissions = new Dictionary<string, FacebookPermissionVO>();

			int num = m_PermissionsList.Count;
			for (int i = 0; i < num; ++i)
			{
				FacebookPermissionVO perm = m_PermissionsList[i];
				// Dictionary.Add throws on a repeated permission id, and also on a null id, so the
				// list must hold unique, non-null ids.
				Permissions.Add(perm.PermissionID, perm);
			}
		}
		
		#endregion


		protected override void DisposeSelf()
		{
			if (m_PermissionsList != null)
				m_PermissionsList.Clear();

			if (Permissions != null)
				Permissions.Clear();

			base.DisposeSelf();
		}
	}
}
