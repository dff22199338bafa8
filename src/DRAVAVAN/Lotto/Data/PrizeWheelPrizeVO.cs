/*
 * Prize wheel result: winner, auto-claim and error flags, a uuid, and the winner record that holds
 * the prize. Each flag is read on its own, so nothing here makes Winner depend on IsWinner or
 * IsError.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class PrizeWheelPrizeVO : KAbstractDataVO {

		// VARIABLE(S)
		public bool IsWinner;
		public bool WasAutoClaimed;
		public bool IsError;
		public string UUID;
		public DRAVAVANWinnerVO Winner;

		// ============================================================
		public PrizeWheelPrizeVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			IsWinner = Serialization.DeserializeElement<bool>("isWinner");
			WasAutoClaimed = Serialization.DeserializeElement<bool>("autoClaim");
			IsError = Serialization.DeserializeElement<bool>("isError");
			UUID = Serialization.DeserializeElement<string>("uuid");
			Winner = Serialization.DeserializeElementVO<DRAVAVANWinnerVO>("winner");
		}


	}
}
