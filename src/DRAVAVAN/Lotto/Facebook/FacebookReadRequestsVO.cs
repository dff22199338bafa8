/*
 * Collection of read requests stored under the "data" element.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookReadRequestsVO : KAbstractDataVO
	{
		private List<FacebookReadRequestVO> readRequests;

		public List<FacebookReadRequestVO> ReadRequests
		{
			get
			{
				// Lazily creates an empty list so callers can iterate without deserializing first;
				// a later DeserializeProperties replaces it.
				if (readRequests == null)
				{
					readRequests = new List<FacebookReadRequestVO>();
				}

				return readRequests;
			}
		}

		#region Serialization
		public override void SerializeProperties()
		{
			// Passes the backing field, which stays null if neither the getter nor deserialization
			// has set it.
			Serialization.SerializeListVO<FacebookReadRequestVO>("data", readRequests);
		}
		
		public override void DeserializeProperties()
		{
			readRequests = Serialization.DeserializeListVO<FacebookReadRequestVO>("data");
		}
		#endregion


	}
}
