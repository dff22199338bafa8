/*
 * One Facebook app request: its id, message and creation time, the sender and recipient as
 * FacebookReadRequestFriendVO records, and the attached FacebookObjectVO. Deserialization fills
 * the nested records through their own DeserializeProperties, and serialization writes them back
 * under the same keys.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookReadRequestVO : KAbstractDataVO
	{
		private string requestID;
		private string message;
		private string createTime;
		private FacebookReadRequestFriendVO to;
		private FacebookReadRequestFriendVO from;
		/// <summary>
		/// Read from the "object" element and exposed as FBObject; its Data property carries the
		/// CMS id, quantity and description payload.
		/// </summary>
		private FacebookObjectVO fbObj;

		public string RequestID
		{
			get { return requestID; }
		}

		public string Message
		{
			get { return message; }
		}

		public string CreateTime
		{
			get { return createTime; }
		}

		public FacebookReadRequestFriendVO To
		{
			get { return to; }
		}

		public FacebookReadRequestFriendVO From
		{
			get { return from; }
		}

		public FacebookObjectVO FBObject
		{
			get { return fbObj; }
		}

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<string>("id", requestID);
			Serialization.SerializeElement<string>("message", message);
			Serialization.SerializeElement<string>("created_time", createTime);
			Serialization.SerializeElementVO<FacebookReadRequestFriendVO>("to", to);
			Serialization.SerializeElementVO<FacebookReadRequestFriendVO>("from", from);
			Serialization.SerializeElementVO<FacebookObjectVO>("object", fbObj);
		}
		
		public override void DeserializeProperties()
		{
			// The request id comes from the "id" element, the same key the nested friend and
			// object records use inside their own elements.
			requestID = Serialization.DeserializeElement<string>("id");
			message = Serialization.DeserializeElement<string>("message");
			createTime = Serialization.DeserializeElement<string>("created_time");
			to = Serialization.DeserializeElementVO<FacebookReadRequestFriendVO>("to");
			from = Serialization.DeserializeElementVO<FacebookReadRequestFriendVO>("from");
			fbObj = Serialization.DeserializeElementVO<FacebookObjectVO>("object");
		}

		#endregion
	}
}
