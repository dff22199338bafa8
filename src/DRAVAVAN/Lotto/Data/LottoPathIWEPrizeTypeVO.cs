using Altetia.Data;
using Altetia.Util;

namespace DRAVAVAN.Lotto.Data {
	/// <summary>
	/// Prize type in the lotto path reply. Unlike DRAVAVANPrizeTypeVO, this reads "description".
	/// </summary>
	public class LottoPathIWEPrizeTypeVO : KAbstractDataVO {

		public int ID;
		public string Name;
		public string Description;

		public LottoPathIWEPrizeTypeVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ID = Serialization.DeserializeElement<int>("id");
			Name = Serialization.DeserializeElement<string>("name");
			Description = Serialization.DeserializeElement<string>("description");
		}
	}
}
