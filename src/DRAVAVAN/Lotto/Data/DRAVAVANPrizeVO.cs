/*
 * Full prize record: flat id, name, code, value and link fields plus two nested objects,
 * claimInformation and prizeType, each read through its own VO class. Both DRAVAVANWinnerVO and
 * LottoPathElementDataVO read it from a "prize" element.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class DRAVAVANPrizeVO : KAbstractDataVO {

		public int ID;
		public string Name;
		public string Code;
		public string Description;
		/// <summary>
		/// PrizeValue and DollarValue are separate integers from separate keys; nothing here
		/// converts one into the other.
		/// </summary>
		public int PrizeValue;
		public int DollarValue;
		public string RedeemURL;
		public DRAVAVANPrizeTypeVO PrizeType;
		public string ImageUrlPhone;
		public string ImageUrlTablet;
		public ClaimInfoVO ClaimInformation;

		public DRAVAVANPrizeVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ID = Serialization.DeserializeElement<int>("id");
			Name = Serialization.DeserializeElement<string>("name");
			Code = Serialization.DeserializeElement<string>("code");
			Description = Serialization.DeserializeElement<string>("description");
			PrizeValue = Serialization.DeserializeElement<int>("prizeValue");
			DollarValue = Serialization.DeserializeElement<int>("dollarValue");
			RedeemURL = Serialization.DeserializeElement<string>("redeemUrl");
			ClaimInformation = Serialization.DeserializeElementVO<ClaimInfoVO>("claimInformation");
			PrizeType = Serialization.DeserializeElementVO<DRAVAVANPrizeTypeVO>("prizeType");
			ImageUrlPhone = Serialization.DeserializeElement<string>("imageUrlPhone");
			ImageUrlTablet = Serialization.DeserializeElement<string>("imageUrlTablet");
		}
	}
}
