using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Defines a collection set: its items and the award for completing it.
    /// </summary>
    public class CollectionSetVO : KAbstractDataVO
    {
        public string ID;
        public List<CollectionItemVO> Items;
        public int AwardAmount;

        #region Constructors
        public CollectionSetVO()
        {
        }
        #endregion

        public override void DeserializeProperties()
        {
            ID = Serialization.DeserializeElement<string>("id");
            Items = Serialization.DeserializeListVO<CollectionItemVO>("items");
            // Items must be deserialized before the back-references are given; an absent list
            // makes Count throw.
            AwardAmount = Serialization.DeserializeElement<int>("awardAmount");

            // Need to also give the items a reference to the CollectionSet
            GiveItemsSetReference();
        }

        /// <summary>
        /// Give the items a reference to the CollectionSet
        /// </summary>
        private void GiveItemsSetReference()
        {
            int count = Items.Count;
            for (int i = 0; i < count; i++)
            {
                Items[i].CollectionSet = this;
            }
        }
    }
}
