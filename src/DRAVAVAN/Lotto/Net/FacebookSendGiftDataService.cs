using Altetia.Core;

namespace DRAVAVAN.Lotto.Net
{
		public class FacebookSendGiftDataService : BaseLottoService
		{

				public FacebookSendGiftDataService(string _uuid, string _email, int giftID, string uniqueID, string recipientID) : base(_uuid, _email)
				{
					this.URL = AppContent.Instance.Environment + "sendgift";
                    this.AddParam("giftID", giftID);
                    this.AddParam("uniqueID", uniqueID);
                    this.AddParam("recipientID", recipientID);
				}

				/// <summary>
				/// The reply is never deserialized, so IsValidResponse stays false and no server
				/// errors are collected.
				/// </summary>
				protected override bool ValidateResponseData(Altetia.Net.RESTResponseData _data)
				{
                    // We don't need anything more than the base response data so just pass back true here.
					return true;
				}

		}
}
