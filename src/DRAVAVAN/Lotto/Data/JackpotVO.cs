/*
 * One jackpot entry of a theme, read from id, amount and bet; ThemeVO.Jackpots holds a list of
 * these. Amount and bet are plain integers with no range checks.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class JackpotVO : KAbstractDataVO {

		public string ID;
		public int Amount;
		public int Bet;

		// ============================================================
		public JackpotVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ID = Serialization.DeserializeElement<string>("id");
			Amount = Serialization.DeserializeElement<int>("amount");
			Bet = Serialization.DeserializeElement<int>("bet");
		}
	}
}
