/*
 * Integer pair read from level and modifier; no range checks are made on either value.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class PrizeModVO : KAbstractDataVO {

		public int Level;
		public int Modifier;

		public PrizeModVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			Level = Serialization.DeserializeElement<int>("level");
			Modifier = Serialization.DeserializeElement<int>("modifier");
		}
	}
}
