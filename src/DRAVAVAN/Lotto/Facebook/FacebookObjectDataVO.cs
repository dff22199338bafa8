/*
 * Read-only payload attached to a Facebook object, mapping the "cms_id", "gift_quant" and
 * "local_desc" elements to a CMS id, a quantity and a local description.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookObjectDataVO : KAbstractDataVO
	{
		private int cmsID;
		private int quantity;
		private string localDescription;

		public int CMSID
		{
			get { return cmsID; }
		}

		public int Quantity
		{
			get { return quantity; }
		}

		public string LocalDescription
		{
			get { return localDescription; }
		}

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<int>("cms_id", cmsID);
			Serialization.SerializeElement<int>("gift_quant", quantity);
			Serialization.SerializeElement<string>("local_desc", localDescription);
		}
		
		public override void DeserializeProperties()
		{
			cmsID = Serialization.DeserializeElement<int>("cms_id");
			// The element named "gift_quant" feeds Quantity; renaming either side breaks the round
			// trip with SerializeProperties.
			quantity = Serialization.DeserializeElement<int>("gift_quant");
			localDescription = Serialization.DeserializeElement<string>("local_desc");
		}
		#endregion
	}
}
