/*
 * Reads the user's state for one collection set: its ID, the per-item instances and the collected
 * and redeemed flags. It then links the shared CollectionSetVO definition by that ID.
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Represents a single instance of a CollectionSet
    /// </summary>
    public class CollectionSetInstanceVO : KAbstractDataVO
    {
        /// <summary>
        /// The ID of the CollectionSetVO this is an instance of
        /// </summary>
        public string CollectionSetID;
        public List<CollectionItemInstanceVO> Items;
        public bool HasBeenCollected;
        public bool HasBeenRedeemed;

        public CollectionSetVO CollectionSet;

        public CollectionSetInstanceVO()
        {
        }

        public override void DeserializeProperties()
        {
            CollectionSetID = Serialization.DeserializeElement<string>("id");
            // Each CollectionItemInstanceVO resolves its own CollectionItem from the item lookup
            // in the same way, so both lookups must be filled before this runs.
            Items = Serialization.DeserializeListVO<CollectionItemInstanceVO>("items");
            HasBeenCollected = Serialization.DeserializeElement<bool>("hasBeenCollected");
            HasBeenRedeemed = Serialization.DeserializeElement<bool>("hasBeenRedeemed");

            // Uses the CollectionSetID read above, so this line must stay after that read, and the
            // set lookup must already hold that ID.
            CollectionSet = AppContent.Instance.AppData.GamePlayBlastMode.CollectionSetLookupByID[CollectionSetID];
        }
    }
}
