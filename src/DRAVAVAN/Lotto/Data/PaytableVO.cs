/*
 * Two float lists read from anyOrder and inOrder; nothing here ties their lengths together or
 * checks their values.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class PaytableVO : KAbstractDataVO {

		public List<float> anyOrder;
		public List<float> inOrder;
		public PaytableVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			anyOrder = Serialization.DeserializeList<float>("anyOrder");
			inOrder = Serialization.DeserializeList<float>("inOrder");
		}
	}
}
