/*
 * Scratch card result: winner, auto-claim and error flags, free spin, chip and token counts, a
 * uuid, and the winner record.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class ScratchPrizeVO : KAbstractDataVO {

		// VARIABLE(S)
		public bool IsWinner;
		public bool WasAutoClaimed;
		/// <summary>
		/// IsFromLottoCards is not read from the data, so it stays false after deserializing.
		/// </summary>
		public bool IsFromLottoCards;
		public int FreeSpins;
		public int Chips;
		public int Tokens;
		public bool IsError;
		public string UUID;
		public DRAVAVANWinnerVO Winner;
		
		public string BackgroundID;
		public string BackgroundImage;
		public string ScratchAreaImage;

		// ============================================================
		public ScratchPrizeVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			IsWinner = Serialization.DeserializeElement<bool>("isWinner");
			WasAutoClaimed = Serialization.DeserializeElement<bool>("autoClaim");
			// Reward counts and flags are read independently; nothing here requires IsWinner for a
			// nonzero free spin, chip or token count.
			FreeSpins = Serialization.DeserializeElement<int>("freeSpins");
			Chips = Serialization.DeserializeElement<int>("chips");
			Tokens = Serialization.DeserializeElement<int>("tokens");
			IsError = Serialization.DeserializeElement<bool>("isError");
			UUID = Serialization.DeserializeElement<string>("uuid");
			Winner = Serialization.DeserializeElementVO<DRAVAVANWinnerVO>("winner");
			
			// These three image keys are capitalised, unlike the camelCase keys above, and must
			// match the data exactly.
			BackgroundID = Serialization.DeserializeElement<string>("BackgroundID");
			BackgroundImage = Serialization.DeserializeElement<string>("BackgroundImage");
			ScratchAreaImage = Serialization.DeserializeElement<string>("ScratchAreaImage");
		}
	}
}
