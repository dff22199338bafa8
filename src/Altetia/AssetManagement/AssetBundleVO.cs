/*
 * Describes one asset bundle by its total byte size, an MD5 string and an integer version, and
 * round-trips the three fields through Serialization under keys that match their names.
 */
using System;
using Altetia.Data;

namespace Altetia.AssetManagement
{
    public class AssetBundleVO : KAbstractDataVO
    {
        public long BytesTotal;
        public string MD5;
        public int Version;

        public AssetBundleVO()
        {
        }
        
        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }

        public override void SerializeProperties()
        {
            // Write and read use the same three keys, so renaming a key on only one side breaks
            // reading of stored data.
            Serialization.SerializeElement<long>( "BytesTotal", BytesTotal );
            Serialization.SerializeElement<string>( "MD5", MD5 );
            Serialization.SerializeElement<int>( "Version", Version );
        }

        public override void DeserializeProperties()
        {
            BytesTotal = Serialization.DeserializeElement<long>( "BytesTotal" );
            MD5 = Serialization.DeserializeElement<string>( "MD5" );
            Version = Serialization.DeserializeElement<int>( "Version" );
        }
    }
}
