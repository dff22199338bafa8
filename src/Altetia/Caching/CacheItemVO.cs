/*
 * Describes one cached file. ID, MD5, size and UTC expiry are serialized. Callbacks, the group
 * link, the disk path and bytes awaiting a save live only in memory and are set by the cache group
 * and manager.
 */
namespace Altetia.Caching {
    using System;
    using Altetia.Data;

    public class CacheItemVO : KAbstractDataVO {
        public string ID;
        public string MD5;
        public long BytesTotal;
        public DateTime UTCExpiryDate;
        internal Action<bool, byte[], string> OnLoadedFromCache;
        internal Action<bool, string>         OnSavedToCache;
        internal Action<bool, string>         OnDeletedFromCache;
        internal CacheGroupVO Group;
        internal string       DiskFilePath;
        internal byte[]       FileBytesToBeSaved;

        public CacheItemVO() {
        }

        public override void SerializeProperties() {
            Serialization.SerializeElement("ID", ID);
            Serialization.SerializeElement("MD5", MD5);
            Serialization.SerializeElement("BytesTotal", BytesTotal);
            Serialization.SerializeElement("UTCExpiryDate", UTCExpiryDate.Ticks);
        }

        public override void DeserializeProperties() {
            ID = Serialization.DeserializeElement<string>("ID");
            MD5 = Serialization.DeserializeElement<string>("MD5");
            BytesTotal = Serialization.DeserializeElement<long>("BytesTotal");
            // Starts from DateTime's zero tick count and adds the stored ticks, giving back the
            // instant written by SerializeProperties.
            UTCExpiryDate = new DateTime();
            UTCExpiryDate = UTCExpiryDate.AddTicks(Serialization.DeserializeElement<long>("UTCExpiryDate"));
        }
    }
}
