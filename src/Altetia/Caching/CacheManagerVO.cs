/*
 * Serializable list of cache group ID strings, written and read under the "Groups" key through the
 * data VO base's Serialization helper.
 */
namespace Altetia.Caching {
    using System.Collections.Generic;
    using Altetia.Data;

    public class CacheManagerVO : KAbstractDataVO {

        public List<string> Groups;
        public CacheManagerVO() {
            Groups = new List<string>();
        }

        public override void SerializeProperties () {
			Serialization.SerializeList("Groups", Groups);
		}

		public override void DeserializeProperties () {
			Groups = Serialization.DeserializeList<string>("Groups");
		}

    }
}
