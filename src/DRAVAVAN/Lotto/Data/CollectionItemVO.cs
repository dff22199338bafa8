using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Static definition of a collection item. CollectionSet is filled by its owning set after
    /// deserialization, not from the data.
    /// </summary>
    public class CollectionItemVO : KAbstractDataVO
    {
        /// <summary>
        /// The ID
        /// </summary>
        public string ID;

        /// <summary>
        /// The filename where the artwork is stored
        /// </summary>
        public string Name;

        /// <summary>
        /// The display name listed at the bottom of the collection item
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// The collection set this belongs to, set by CollectionSetVO
        /// </summary>
        public CollectionSetVO CollectionSet;

        #region Constructors
        public CollectionItemVO()
        {
        }
        #endregion

        #region Dispose
        /// <summary>
        /// This adds nothing beyond the base disposal.
        /// </summary>
        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }
        #endregion

        /// <summary>
        /// CollectionSet is not assigned here; it stays null until a CollectionSetVO deserializes
        /// this item.
        /// </summary>
        public override void DeserializeProperties()
        {
            ID = Serialization.DeserializeElement<string>("id");
            Name = Serialization.DeserializeElement<string>("name");
            DisplayName = Serialization.DeserializeElement<string>("displayName");
        }
    }
}
