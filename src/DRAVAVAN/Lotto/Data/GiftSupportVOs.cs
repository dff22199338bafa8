/*
 * Defines two gift data classes. FacebookGiftResultVO reads the result of a gift request, folds
 * any error into its cancelled flag, and can write that result back. GiftDataVO reads a gift's id,
 * opengraph id, type and quantity.
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Result of one gift request; ResultID, FriendId and Cancelled are read-only from outside and
    /// are filled only by DeserializeProperties.
    /// </summary>
    public class FacebookGiftResultVO : KAbstractDataVO
    {
        private string resultId;
        public string ResultID
        {
            get { return resultId; }
        }

        private List<string> friendIds;

        private string friendId;
        public string FriendId
        {
            get { return friendId; }
        }
        
        private bool cancelled;
        public bool Cancelled
        {
            get { return cancelled; }
        }

        private string error;

        
        public FacebookGiftResultVO()
        {
        }

        /// <summary>
        /// Writes the same four keys that DeserializeProperties reads, but cancelled holds the
        /// folded value, so an error case reads back as cancelled after a reload.
        /// </summary>
        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>("request", resultId);
            Serialization.SerializeElement<string>("to",friendId);
            Serialization.SerializeElement<bool>("cancelled",cancelled);
            Serialization.SerializeElement<string>("error",error);
        }

        public override void DeserializeProperties()
        {
            resultId = Serialization.DeserializeElement<string>("request");
            friendId = Serialization.DeserializeElement<string>("to");
            cancelled = Serialization.DeserializeElement<bool>("cancelled");
            error = Serialization.DeserializeElement<string>("error");

            // Cancelled ends true when the request was cancelled or when any error string came
            // back. For example, cancelled false with error "timeout" gives true, and cancelled
            // false with a null error gives false.
            if(cancelled || error != null)
            {
                cancelled = true;
            }
            else
            {
                cancelled = false;
            }
        }
    }

    /// <summary>
    /// A gift definition. DeserializeProperties fills id, opengraph id, giftType and quantity, and
    /// GiftDescription has a setter so code can fill it.
    /// </summary>
    public class GiftDataVO : KAbstractDataVO
    {
        private string id;
        
        private string openGraphID;
        public string OpenGraphID
        {
            get { return openGraphID; }
        }

        private string name;
        public string Name
        {
            get { return name; }
        }

        private int quantity;
        public int Quantity
        {
            get { return quantity; }
        }

        private string giftDescription;
        public string GiftDescription
        {
            get
            {
                return giftDescription;
            }
            set
            {
                giftDescription = value;
            }
        }

        public int giftType;

        public GiftDataVO()
        {
        }

        public string ID
        {
            get
            {
                return id;
            }
        }

        public override void DeserializeProperties ()
        {
            id = Serialization.DeserializeElement<string>("id");
            openGraphID = Serialization.DeserializeElement<string>("opengraphId");
            giftType = Serialization.DeserializeElement<int>("giftType");
            quantity = Serialization.DeserializeElement<int>("quantity");
        }
    }
}
