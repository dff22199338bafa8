/*
 * One permission entry with its status text; IsGranted is derived from that status on read and is
 * not written back.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookPermissionVO : KAbstractDataVO
	{
		public string PermissionID;
		public string Status;
		public bool IsGranted;

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<string>("permission", PermissionID);
			Serialization.SerializeElement<string>("status", Status);
		}
		
		public override void DeserializeProperties()
		{
			PermissionID = Serialization.DeserializeElement<string>("permission");
			Status = Serialization.DeserializeElement<string>("status");
			// Exact, case-sensitive match: any other status, or a missing one, gives false.
			IsGranted = (Status == "granted");
		}
		#endregion
	}
}
