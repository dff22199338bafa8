/*
 * Theme config with three label colours. Each is saved as a hex string by SaveColor and read back
 * by GetColor under a key equal to its field name.
 */
using Altetia.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class PowerBallConfigVO : ThemeConfigVO {

		/// <summary>
		/// These fields have no initialiser, unlike those in LottoCardConfigVO. They start as
		/// default(Color), transparent black, until deserialized, while keys missing on load give
		/// white.
		/// </summary>
		public Color BallNumberLabelFaceColor;
		public Color BallNumberLabelOutlineColor;
		public Color PrizeLabelFaceColor;

		// ============================================================
		public PowerBallConfigVO() { }

		// ============================================================
		public override void SerializeProperties() {
			SaveColor("BallNumberLabelFaceColor", BallNumberLabelFaceColor);
			SaveColor("BallNumberLabelOutlineColor", BallNumberLabelOutlineColor);
			SaveColor("PrizeLabelFaceColor", PrizeLabelFaceColor);
		}

		// ============================================================
		public override void DeserializeProperties() {

			BallNumberLabelFaceColor = GetColor("BallNumberLabelFaceColor");
			BallNumberLabelOutlineColor = GetColor("BallNumberLabelOutlineColor");
			PrizeLabelFaceColor = GetColor("PrizeLabelFaceColor");

		}
	}
}
