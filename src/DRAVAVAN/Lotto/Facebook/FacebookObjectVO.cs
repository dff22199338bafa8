/*
 * Read-only Facebook object record holding an id, creation time, description, title, URL and a
 * nested FacebookObjectDataVO under "data". Every field is set only by DeserializeProperties and
 * written back under the same element names by SerializeProperties.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookObjectVO : KAbstractDataVO
	{
		private string id;
		/// <summary>
		/// Kept as the raw "created_time" text; nothing here parses it into a date.
		/// </summary>
		private string createdTime;
		private string description;
		private string title;
		private string url;
		private FacebookObjectDataVO data;

		public string ID { get { return id; } }
		public string CreatedTime { get { return createdTime; } }
		public string Description { get { return description; } }
		public string Title { get { return title;} }
		public string URL { get { return url; } }
		public FacebookObjectDataVO Data { get { return data; } }
		
		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<string>("id", id);
			Serialization.SerializeElement<string>("created_time", createdTime);
			Serialization.SerializeElement<string>("description", description);
			Serialization.SerializeElement<string>("title", title);
			Serialization.SerializeElement<string>("url", URL);
			Serialization.SerializeElementVO<FacebookObjectDataVO>("data", data);
		}
		
		public override void DeserializeProperties()
		{
			id = Serialization.DeserializeElement<string>("id");
			createdTime = Serialization.DeserializeElement<string>("created_time");
			description = Serialization.DeserializeElement<string>("description");
			title = Serialization.DeserializeElement<string>("title");
			url = Serialization.DeserializeElement<string>("url");
			// The nested payload is deserialized as a child VO, so its own DeserializeProperties
			// fills CMSID, Quantity and LocalDescription.
			data = Serialization.DeserializeElementVO<FacebookObjectDataVO>("data");
		}

		#endregion
	}
}
