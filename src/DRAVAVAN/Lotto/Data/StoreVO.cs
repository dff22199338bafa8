/*
 * Store contents: only the list of chip packs, read from the capitalised "ChipPacks" key.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class StoreVO : KAbstractDataVO {

		public List<ChipPackVO> ChipPacks;
		public StoreVO() {}

		// ============================================================
		public override void DeserializeProperties() {
			ChipPacks = Serialization.DeserializeListVO<ChipPackVO>("ChipPacks");
		}
	}
}
