/*
 * Holds one cache group's settings, its items keyed by item ID and a running byte total. Only the
 * item map is serialized. On deserialize each item goes back through AddItem, which links it to
 * this group and builds its disk path from the group ID. That means ID must be set before
 * deserializing.
 */
namespace Altetia.Caching {
    using System;
    using System.Collections.Generic;
    using Altetia.Data;

    public class CacheGroupVO : KAbstractDataVO {
        public string ID;
        public long MaxBytesTotal;
        public TimeSpan DefaultExpiry;
        public bool ExpectsMD5Verification;
        /// <summary>
        /// Item IDs are unique within a group, and AddItem ignores a second item with an ID already
        /// present.
        /// </summary>
        private Dictionary<string, CacheItemVO> m_Items;
        private long m_BytesTotal;

        public CacheGroupVO() {
            m_Items = new Dictionary<string, CacheItemVO>();
        }

        public long CurrentBytesTotal {
            get { return m_BytesTotal; }
        }

        public override void SerializeProperties() {
            Serialization.SerializeDictionaryVO("Items", m_Items);
        }

        /// <summary>
        /// Restoring through AddItem, not straight into the dictionary, re-links each item to this
        /// group, rebuilds the byte total and regenerates DiskFilePath, which is not serialized.
        /// </summary>
        public override void DeserializeProperties() {
            var dictionary = Serialization.DeserializeDictionaryVO<CacheItemVO>("Items");
            foreach (var pair in dictionary) {
                AddItem(pair.Value);
            }
        }

        public bool ContainsItem(string _itemID) {
            return m_Items.ContainsKey(_itemID);
        }

        public CacheItemVO GetItem(string _itemID) {
            return m_Items[_itemID];
        }

        /// <summary>
        /// Sets Group and, when no path is set yet, sets DiskFilePath to &lt;cache
        /// folder&gt;/&lt;group ID&gt;/&lt;item ID&gt;. BytesTotal is added to the total as it
        /// stands at this moment.
        /// </summary>
        public void AddItem(CacheItemVO _itemVO) {
            if (m_Items.ContainsKey(_itemVO.ID)) {
                return;
            }
            m_Items.Add(_itemVO.ID, _itemVO);
            _itemVO.Group = this;
            m_BytesTotal += _itemVO.BytesTotal;
            if (string.IsNullOrEmpty(_itemVO.DiskFilePath)) {
                _itemVO.DiskFilePath = CacheManager.sz_CacheFolder + "/" + ID + "/" + _itemVO.ID;
            }
        }

        /// <summary>
        /// Only unregisters the item and subtracts its BytesTotal; the item's Group link is left
        /// set.
        /// </summary>
        public void RemoveItem(CacheItemVO _itemVO) {
            if (!m_Items.ContainsKey(_itemVO.ID)) {
                return;
            }
            m_Items.Remove(_itemVO.ID);
            m_BytesTotal -= _itemVO.BytesTotal;
        }

        public List<CacheItemVO> GetDateSortedItems() {
            List<CacheItemVO> items = new List<CacheItemVO>();
            foreach (var pair in m_Items) {
                items.Add(pair.Value);
            }
            items.Sort(SortCacheItems);
            return items;
        }

        /// <summary>
        /// Orders by UTCExpiryDate with the earliest first, so the soonest-expiring items come
        /// first in the sorted list.
        /// </summary>
        private int SortCacheItems(CacheItemVO _a, CacheItemVO _b) {
            return _a.UTCExpiryDate >= _b.UTCExpiryDate ? 1 : -1;
        }
    }
}
