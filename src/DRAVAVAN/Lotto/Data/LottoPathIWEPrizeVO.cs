/*
 * Slim prize read from a lotto path "prize" element: just prizeValue and a nested prizeType.
 * LottoPathElementDataVO also reads the same element into DRAVAVANPrizeVO.
 */
using Altetia.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class LottoPathIWEPrizeVO : Altetia.Data.KAbstractDataVO {

		public int PrizeValue;
		public LottoPathIWEPrizeTypeVO PrizeType;

		public LottoPathIWEPrizeVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			PrizeValue = Serialization.DeserializeElement<int>("prizeValue");
			PrizeType = Serialization.DeserializeElementVO<LottoPathIWEPrizeTypeVO>("prizeType");
		}
	}
}
