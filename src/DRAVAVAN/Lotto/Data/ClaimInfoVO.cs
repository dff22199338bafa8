/*
 * Holds the single claimUrl value, read for the claimInformation element of DRAVAVANPrizeVO.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class ClaimInfoVO : KAbstractDataVO {

		public string ClaimURL;

		public ClaimInfoVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ClaimURL = Serialization.DeserializeElement<string>("claimUrl");
		}
	}
}
