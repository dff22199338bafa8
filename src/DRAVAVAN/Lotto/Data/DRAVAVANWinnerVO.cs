/*
 * Wraps the single "prize" element of a winner entry; PrizeWheelPrizeVO and ScratchPrizeVO read it
 * from their "winner" key.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class DRAVAVANWinnerVO : KAbstractDataVO {

		public DRAVAVANPrizeVO Prize;

		public DRAVAVANWinnerVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			Prize = Serialization.DeserializeElementVO<DRAVAVANPrizeVO>("prize");
			
		}
	}
}
