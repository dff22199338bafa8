/*
 * Minimal id and name pair used for the sender and recipient of a read request, read-only outside
 * serialization. Both fields round-trip under the "id" and "name" elements.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookReadRequestFriendVO : KAbstractDataVO
	{
		private string id;
		private string name;

		public string ID
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<string>("id", id);
			Serialization.SerializeElement<string>("name", name);
		}
		
		public override void DeserializeProperties()
		{
			id = Serialization.DeserializeElement<string>("id");
			name = Serialization.DeserializeElement<string>("name");
		}
		#endregion
	}
}
