/*
 * Base for theme configs that keeps colours in data as hex strings converted through ColorUtil.
 */
using Altetia.Data;
using Altetia.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class ThemeConfigVO : KAbstractDataVO {

		// ============================================================
		public ThemeConfigVO() { }

		// ============================================================
		protected Color GetColor(string _key) {
			string hexString = Serialization.DeserializeElement<string>(_key);

			if (!string.IsNullOrEmpty(hexString)) {
				return ColorUtil.HexToColor32(hexString);
			} else {
				return Color.white;
			}
		}

		// ============================================================
		protected void SaveColor(string _key, Color _color) {
			Serialization.SerializeElement<string>(_key, ColorUtil.ColorToHex32(_color));
		}

	}
}
