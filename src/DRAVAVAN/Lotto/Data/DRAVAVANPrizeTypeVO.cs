/*
 * Prize type read by DRAVAVANPrizeVO. Description comes from the "certificate" key, not
 * "description" as in LottoPathIWEPrizeTypeVO.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class DRAVAVANPrizeTypeVO : KAbstractDataVO {

		public int ID;
		public string Name;

		public string Description;

		public DRAVAVANPrizeTypeVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ID = Serialization.DeserializeElement<int>("id");
			Name = Serialization.DeserializeElement<string>("name");
			Description = Serialization.DeserializeElement<string>("certificate");
		}
	}
}
