/*
 * Holds the status of one gift (its ID and its used and redeemed flags) and writes and reads them
 * under the same three keys, so a saved copy reloads unchanged.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class GiftStatusVO : KAbstractDataVO
    {
        private string id;
        public string ID
        {
            get { return id; }
        }

        private bool giftUsed;
        /// <summary>
        /// This is the only settable flag. Code can mark a gift used locally and serialize the
        /// change, while ID and Redeemed change only through deserialization.
        /// </summary>
        public bool GiftUsed
        {
            get
            {
                return giftUsed;
            }
            set
            {
                giftUsed = value;
            }
        }

        private bool redeemed;
        public bool Redeemed
        {
            get { return redeemed; }
        }

        public GiftStatusVO()
        {
        }

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>("ID", id);
            Serialization.SerializeElement<bool>("GiftUsed", giftUsed);
            Serialization.SerializeElement<bool>("Redeemed", redeemed);

        }

        public override void DeserializeProperties()
        {
            id = Serialization.DeserializeElement<string>("ID");
            giftUsed = Serialization.DeserializeElement<bool>("GiftUsed");
            redeemed = Serialization.DeserializeElement<bool>("Redeemed");
        }
    }
}
