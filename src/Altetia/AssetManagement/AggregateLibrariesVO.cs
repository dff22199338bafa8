/*
 * Holds a list of LibraryVO entries and writes and reads it under the "Libraries" key through
 * Serialization.
 */
using System.Collections.Generic;
using Altetia.Data;

namespace Altetia.AssetManagement
{
    public class AggregateLibrariesVO : KAbstractDataVO
    {
        public List<LibraryVO> Libraries;

        public AggregateLibrariesVO()
        {
            Libraries = new List<LibraryVO>();
        }

        protected override void DisposeSelf()
        {
            // Only the list reference is dropped before base disposal; the LibraryVO items
            // themselves are not disposed here.
            Libraries = null;
                
            base.DisposeSelf();
        }

        public override void SerializeProperties()
        {
            Serialization.SerializeListVO<LibraryVO>( "Libraries", Libraries );
        }

        public override void DeserializeProperties()
        {
            Libraries = Serialization.DeserializeListVO<LibraryVO>( "Libraries" );
        }
    }
}
