/*
 * Identifies one asset by key and relative path; only Key and RelativePath are serialized, so
 * RuntimePackageLookupID is not kept across a save and load and comes back null.
 */
using Altetia.Data;
using Altetia.Command;

namespace Altetia.AssetManagement
{
    public class AssetVO : KAbstractDataVO
    {
        public string Key;
        public string RelativePath;
        public string RuntimePackageLookupID;

        public AssetVO()
        {
        }
        
        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>( "Key", Key );
            Serialization.SerializeElement<string>( "RelativePath", RelativePath );
        }

        public override void DeserializeProperties()
        {
            Key = Serialization.DeserializeElement<string>( "Key" );
            RelativePath = Serialization.DeserializeElement<string>( "RelativePath" );
        }
    }
}
