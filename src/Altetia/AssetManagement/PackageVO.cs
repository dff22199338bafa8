/*
 * Describes one package in a library: its key, lookup ID, package type, asset bundle data and a
 * dictionary of assets keyed by string. Serialization writes those five fields;
 * IsPrimedForDeletion and the internal reference to the owning LibraryVO are not written and come
 * back as false and null after deserialization.
 */
using System;
using System.Collections.Generic;
using Altetia.Data;
using Altetia.Command;

namespace Altetia.AssetManagement
{
    public class PackageVO : KAbstractDataVO
    {
        public const string DELETION_PACKAGE_SUFFIX = "_PENDING_DELETION";

        public bool IsPrimedForDeletion;
        public string PackageLookupID;
        public string Key;
        public AssetPackageTypeEnum Type;
        public AssetBundleVO AssetBundle;
        public Dictionary<string, AssetVO> Assets;

        internal LibraryVO LibraryVO;

        public PackageVO()
        {
        }
        
        protected override void DisposeSelf()
        {
            // Only the Assets reference is cleared; the AssetVO entries and AssetBundle are left
            // as they are.
            Assets = null;

            base.DisposeSelf();
        }

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>( "PackageLookupID", PackageLookupID );
            Serialization.SerializeElement<string>( "Key", Key );
            // The enum is stored as its int value, so renumbering or reordering
            // AssetPackageTypeEnum members changes how saved data reads back.
            Serialization.SerializeElement<int>( "Type", ( int )Type );
            Serialization.SerializeElementVO<AssetBundleVO>( "AssetBundle", AssetBundle );
            Serialization.SerializeDictionaryVO<AssetVO>( "Assets", Assets );
        }

        public override void DeserializeProperties()
        {
            PackageLookupID = Serialization.DeserializeElement<string>( "PackageLookupID" );
            Key = Serialization.DeserializeElement<string>( "Key" );
            Type = ( AssetPackageTypeEnum )Serialization.DeserializeElement<int>( "Type" );
            AssetBundle = Serialization.DeserializeElementVO<AssetBundleVO>( "AssetBundle" );
            Assets = Serialization.DeserializeDictionaryVO<AssetVO>( "Assets" );
        }
    }
}
