/*
 * Store chip pack entry read from capitalised keys (ID, Name, RealCost and so on), unlike the
 * camelCase keys of most replies here. StoreVO reads a list of these from "ChipPacks".
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class ChipPackVO : KAbstractDataVO {

		public string ID;
		public string Name;
		public int RealCost;
		public int ChipsAwarded;

		public string AdNetworkType;

		/// <summary>
		/// IsSale and DiscountPercent are read as two separate values; nothing here checks the
		/// percent's range or ties it to IsSale.
		/// </summary>
		public bool IsSale;
		public float DiscountPercent;

		// ============================================================
		public ChipPackVO() { }

		// ============================================================
		protected override void DisposeSelf() {
			base.DisposeSelf();
		}

		// ============================================================
		public override void DeserializeProperties() {
			ID = Serialization.DeserializeElement<string>("ID");
			Name = Serialization.DeserializeElement<string>("Name");
			RealCost = Serialization.DeserializeElement<int>("RealCost");
			ChipsAwarded = Serialization.DeserializeElement<int>("ChipsAwarded");
			AdNetworkType = Serialization.DeserializeElement<string>("AdNetworkType");
			IsSale = Serialization.DeserializeElement<bool>("IsSale");
			DiscountPercent = Serialization.DeserializeElement<float>("DiscountPercent");
		}
	}
}
