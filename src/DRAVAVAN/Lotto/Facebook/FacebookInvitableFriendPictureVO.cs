/*
 * Read-only picture record for an invitable friend: a silhouette flag and an image URL. Both are
 * filled only by DeserializeProperties, from the "is_silhouette" and "url" elements.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookInvitableFriendPictureVO : KAbstractDataVO
	{
		private bool isSilhouette;
		private string url;

		public bool IsSilhouette
		{
			get { return isSilhouette; }
		}

		public string URL
		{
			get { return url; }
		}

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<bool>("is_silhouette", isSilhouette);
			Serialization.SerializeElement<string>("url", url);
		}

		public override void DeserializeProperties()
		{
			isSilhouette = Serialization.DeserializeElement<bool>("is_silhouette");
			url = Serialization.DeserializeElement<string>("url");
		}
		#endregion
	}
}
