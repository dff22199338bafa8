/*
 * Keeps the names of the asset libraries listed at start and serializes them as a plain string
 * list under "InitialAssetLibraries".
 */
using System;
using System.Collections.Generic;
using Altetia.Data;

namespace Altetia.AssetManagement
{
	public class AssetManagerVO : KAbstractDataVO
	{
	    public List<String> InitialAssetLibraries;

	    public AssetManagerVO()
        {
			InitialAssetLibraries = new List<string>();
	    }

        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }

        public override void SerializeProperties()
        {
            Serialization.SerializeList<string>( "InitialAssetLibraries", InitialAssetLibraries );
        }

        public override void DeserializeProperties()
        {
            // Deserialization replaces the list made in the constructor with whatever
            // Serialization returns.
            InitialAssetLibraries = Serialization.DeserializeList<string>( "InitialAssetLibraries" );
        }
	}
}
