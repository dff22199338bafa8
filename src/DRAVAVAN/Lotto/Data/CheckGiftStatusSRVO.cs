/*
 * Reads a gift status server response into two read-only lists of GiftStatusVO, one of recipients
 * and one of gifts to redeem, but only when the response status is "ok".
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class CheckGiftStatusSRVO : BaseServerDataVO
    {
        private List<GiftStatusVO> recipients;
        public List<GiftStatusVO> Recipients
        {
            get { return recipients; }
        }

        private List<GiftStatusVO> giftsToRedeem;
        public List<GiftStatusVO> GiftsToRedeem
        {
            get { return giftsToRedeem; }
        }

        public CheckGiftStatusSRVO()
        {
        }

        public override void DeserializeProperties()
        {
            base.DeserializeProperties();

            // Any other status leaves both lists null, so callers must check Status before they
            // use Recipients or GiftsToRedeem.
            if (Status == "ok")
            {
                recipients = Serialization.DeserializeListVO<GiftStatusVO>("recipients");
                giftsToRedeem = Serialization.DeserializeListVO<GiftStatusVO>("gifts");
            }
        }
    }
}
