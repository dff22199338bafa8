/*
 * A player's copy of a theme. Only the theme id and unlock flag are saved; on load, the full
 * ThemeVO is looked up by that id.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class ThemeInstanceVO : KAbstractDataVO {

		public ThemeVO Theme;
		public string ThemeID;
		public bool IsUnlocked;

		// ============================================================
		public ThemeInstanceVO() { }

		// ============================================================
		public override void SerializeProperties() {
			Serialization.SerializeElement<string>("id", ThemeID);
			Serialization.SerializeElement<bool>("isUnlocked", IsUnlocked);
		}

		// ============================================================
		public override void DeserializeProperties() {
			ThemeID = Serialization.DeserializeElement<string>("id");
			IsUnlocked = Serialization.DeserializeElement<bool>("isUnlocked");

			// The theme lookup on AppContent.Instance must be filled before any instance is
			// deserialized. The ThemeVO is shared by reference and is not serialized with the
			// instance.
			Theme = AppContent.Instance.AppData.GamePlayBlastMode.ThemeLookupByID[ThemeID];
		}
	}
}
