using Altetia.Core;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Net
{
		public class FacebookRedeemGiftDataService : BaseLottoService
		{

				public FacebookRedeemGiftDataService(string _uuid, string _email, string giftId, string uniqueId) : base(_uuid, _email)
				{
					this.URL = AppContent.Instance.Environment + "redeemgift";
                    this.AddParam("giftID", giftId);
                    this.AddParam("uniqueID", uniqueId);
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
