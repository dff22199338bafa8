/*
 * Incentive pack that can nest. "children" is read as a list of this same type, so each child runs
 * this same method and a tree of packs is built by recursion. The best-deal and hidden flags are
 * read per node.
 */
using Altetia.Data;
using System;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class IncentivePackVO : KAbstractDataVO {

		public string ID;
		public string Name;
		public string Type;

		public List<IncentivePackVO> Children;

		public bool IsBestDeal;
		public bool IsHidden;

		// ============================================================
		public IncentivePackVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ID = Serialization.DeserializeElement<string>("id");
			Name = Serialization.DeserializeElement<string>("name");
			Type = Serialization.DeserializeElement<string>("incentiveType");

			// The tree is only as deep as the data; each nested children list is read the same way
			// and nothing here limits its depth.
			Children = Serialization.DeserializeListVO<IncentivePackVO>("children");

			IsBestDeal = Serialization.DeserializeElement<bool>("bestDeal");
			IsHidden = Serialization.DeserializeElement<bool>("hidden");
		}

		// ============================================================
		protected override void DisposeSelf() {
			base.DisposeSelf();
		}
	}
}
