/*
 * Asks the server about the gift status of a set of recipients and keeps two lists from the reply:
 * the recipients' statuses and the gifts waiting to be redeemed. Both stay null until a reply is
 * accepted.
 */
using Altetia.Core;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Net
{
		public class FacebookCheckGiftStatusDataService : BaseLottoService
		{

				private List<GiftStatusVO> recipients;
                private List<GiftStatusVO> gifts;

				public FacebookCheckGiftStatusDataService(string _uuid, string _email, string[] recipientIds) : base(_uuid, _email)
				{
						this.URL = AppContent.Instance.Environment + "checkgiftstatus";
                        // The ids are sent as a single comma-separated value; for example,
                        // {"a","b"} becomes "a,b".
                        this.AddParam("recipientIDs", string.Join(",", recipientIds));
				}

				public List<GiftStatusVO> Recipients
				{
						get
						{
								return this.recipients;
						}
				}

                public List<GiftStatusVO> Gifts
                {
                    get
                    {
                        return this.gifts;
                    }
                }

				protected override bool ValidateResponseData(Altetia.Net.RESTResponseData _data)
				{
						DRAVAVAN.Lotto.Data.CheckGiftStatusSRVO vo = new DRAVAVAN.Lotto.Data.CheckGiftStatusSRVO();
						// A reply that lists server errors also gets here, and the lists are then
						// taken as the value object holds them.
						if (this.DeserializeVO(vo, _data, false, true))
						{
								this.recipients = vo.Recipients;
                                this.gifts = vo.GiftsToRedeem;
								return true;
						}
						return false;
				}
		}
}
