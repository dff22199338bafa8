/*
 * Read-only invitable-friend record with an id, a name and a nested picture record; the picture is
 * serialized and deserialized as a child VO under "picture".
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookInvitableFriendVO : KAbstractDataVO
	{
		private string id;
		private string name;
		private FacebookInvitableFriendPictureVO picture;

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
			// Writes through the ID getter, which returns the same id field, so the output matches
			// the deserialized input.
			Serialization.SerializeElement<string>("id", ID);
			Serialization.SerializeElement<string>("name", name);
			Serialization.SerializeElementVO<FacebookInvitableFriendPictureVO>("picture", picture);
		}

		public override void DeserializeProperties()
		{
			id = Serialization.DeserializeElement<string>("id");
			name = Serialization.DeserializeElement<string>("name");
			picture = Serialization.DeserializeElementVO<FacebookInvitableFriendPictureVO>("picture");
		}
		#endregion
	}
}
