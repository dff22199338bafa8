using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Represents a single instance of a CollectionItem
    /// </summary>
    public class CollectionItemInstanceVO : KAbstractDataVO
    {
        /// <summary>
        /// The CollectionItemVO this is an instance of
        /// </summary>
        public CollectionItemVO CollectionItem;

        /// <summary>
        /// The ID of the CollectionItem this is an instance of
        /// </summary>
        public string CollectionItemID;

        /// <summary>
        /// Has the user collected this item already?
        /// </summary>
        private bool m_IsOwned;
        /// <summary>
        /// The setter dispatches "IsOwned" only when the value actually changes, so setting the
        /// same value is silent.
        /// </summary>
        public bool IsOwned
        {
            get { return m_IsOwned; }
            set
            {
                if (value != m_IsOwned)
                {
                    m_IsOwned = value;
                    Bindings.Dispatch("IsOwned");
                }
            }
        }

        private bool m_HasBeenSeen;
        public bool HasBeenSeen
        {
            get { return m_HasBeenSeen; }
            set
            {
                if (value != m_HasBeenSeen)
                {
                    m_HasBeenSeen = value;
                    Bindings.Dispatch("HasBeenSeen");
                }
            }
        }

        public CollectionItemInstanceVO()
        {
        }

        /// <summary>
        /// Collection items must already be in the lookup; an unknown id throws
        /// KeyNotFoundException.
        /// </summary>
        public override void DeserializeProperties()
        {
            CollectionItemID = Serialization.DeserializeElement<string>("id");
            IsOwned = Serialization.DeserializeElement<bool>("isOwned");

            // Get the CollectionItem by its ID from the Dictionary lookup
            CollectionItem = AppContent.Instance.AppData.GamePlayBlastMode.CollectionItemLookupByID[CollectionItemID];

            // Loaded instances are marked as seen. Because the field starts false, this always
            // dispatches on first load.
            HasBeenSeen = true;
        }
    }
}
