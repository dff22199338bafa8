/*
 * Describes one asset library as a key and a dictionary of its packages, serialized under "Key"
 * and "Packages".
 */
using System.Collections.Generic;
using Altetia.Data;

namespace Altetia.AssetManagement
{
    public class LibraryVO : KAbstractDataVO
    {
        /// <summary>
        /// Not serialized, so this flag is false again after a load from storage.
        /// </summary>
        public bool IsPrimedForDeletion;

        public string Key;
        public Dictionary<string, PackageVO> Packages;

        public LibraryVO()
        {
        }
        
        protected override void DisposeSelf()
        {
            // Only the reference is dropped; the PackageVO values are not disposed here.
            Packages = null;
                
            base.DisposeSelf();
        }

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>( "Key", Key );
            Serialization.SerializeDictionaryVO<PackageVO>( "Packages", Packages );
        }

        public override void DeserializeProperties()
        {
            Key = Serialization.DeserializeElement<string>( "Key" );
            Packages = Serialization.DeserializeDictionaryVO<PackageVO>( "Packages" );
        }
    }
}
