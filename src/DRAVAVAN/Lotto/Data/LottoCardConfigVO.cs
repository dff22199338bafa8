/*
 * Colour and flag settings for a lotto card theme, written and read through the ThemeConfigVO
 * helpers. Each colour is stored as a hex string under a key equal to its field name, and the four
 * non-colour values are stored directly with their own types. SerializeProperties and
 * DeserializeProperties use the same keys, so a saved config round-trips. A colour key that is
 * missing or empty loads as white, which matches the field defaults.
 */
using Altetia.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class LottoCardConfigVO : ThemeConfigVO {

		/// <summary>
		/// Every colour defaults to white, the same value GetColor returns for an absent key, so a
		/// fresh config looks the same as one loaded from data that lacks the key.
		/// </summary>
		public Color BallColorNormal = Color.white;
		public Color BallColorManualSelected = Color.white;
		public Color BallColorQuickSelected = Color.white;
		public Color FontColorNormalFace = Color.white;
		public Color FontColorNormalOutline = Color.white;
		public Color FontColorManualFace = Color.white;
		public Color FontColorManualOutline = Color.white;
		public Color FontColorQuickFace = Color.white;
		public Color FontColorQuickOutline = Color.white;
		public Color PPFontColorNormalFace = Color.white;
		public Color PPFontColorNormalOutline = Color.white;
		public Color PPFontColorSelectedFace = Color.white;
		public Color PPFontColorSelectedOutline = Color.white;
		public Color FontColorPowerPrizeJackpotFace = Color.white;
		public Color FontColorPowerPrizeBallInstructionsFace = Color.white;
		public Color FontColorPowerPrizeStep1Main = Color.white;
		public Color FontColorPowerPrizeStep1Sub = Color.white;
		public Color FontColorPowerPrizeIntro = Color.white;

		/// <summary>
		/// IsPowerPrizeCard and IsPowerPrizeBonus are independent booleans with their own keys;
		/// nothing here stops both from being true.
		/// </summary>
		public bool IsPowerPrizeCard = false;
		public bool IsPowerPrizeBonus = false;

		public bool UseBallOutlineGraphics = false;

		/// <summary>
		/// This offset has no initialiser, so it is 0 until deserialized.
		/// </summary>
		public float PowerPrizeIntroLblsOffset;

		// ============================================================
		public LottoCardConfigVO() { }

		// ============================================================
		public override void SerializeProperties() {
			// Each key string must match the one in DeserializeProperties exactly; if only one
			// side is renamed, that colour loads as white.
			SaveColor("BallColorNormal", BallColorNormal);
			SaveColor("BallColorManualSelected", BallColorManualSelected);
			SaveColor("BallColorQuickSelected", BallColorQuickSelected);
			SaveColor("FontColorNormalFace", FontColorNormalFace);
			SaveColor("FontColorNormalOutline", FontColorNormalOutline);
			SaveColor("FontColorManualFace", FontColorManualFace);
			SaveColor("FontColorManualOutline", FontColorManualOutline);
			SaveColor("FontColorQuickFace", FontColorQuickFace);
			SaveColor("FontColorQuickOutline", FontColorQuickOutline);
			SaveColor("PPFontColorNormalFace", PPFontColorNormalFace);
			SaveColor("PPFontColorNormalOutline", PPFontColorNormalOutline);
			SaveColor("PPFontColorSelectedFace", PPFontColorSelectedFace);
			SaveColor("PPFontColorSelectedOutline", PPFontColorSelectedOutline);

			SaveColor("FontColorPowerPrizeJackpotFace", FontColorPowerPrizeJackpotFace);
			SaveColor("FontColorPowerPrizeBallInstructionsFace", FontColorPowerPrizeBallInstructionsFace);
			SaveColor("FontColorPowerPrizeStep1Main", FontColorPowerPrizeStep1Main);
			SaveColor("FontColorPowerPrizeStep1Sub", FontColorPowerPrizeStep1Sub);
			SaveColor("FontColorPowerPrizeIntro", FontColorPowerPrizeIntro);

			// The non-colour values go straight through SerializeElement with their own types and
			// skip the hex conversion used for colours.
			Serialization.SerializeElement<bool>("UseBallOutlineGraphics", UseBallOutlineGraphics);

			Serialization.SerializeElement<bool>("IsPowerPrizeCard", IsPowerPrizeCard);
			Serialization.SerializeElement<bool>("IsPowerPrizeBonus", IsPowerPrizeBonus);

			Serialization.SerializeElement<float>("PowerPrizeIntroLblsOffset", PowerPrizeIntroLblsOffset);
		}

		// ============================================================
		public override void DeserializeProperties() {
			// Each GetColor call falls back to white when its key is missing or empty, so data
			// without some of these keys still loads.
			BallColorNormal = GetColor("BallColorNormal");
			BallColorManualSelected = GetColor("BallColorManualSelected");
			BallColorQuickSelected = GetColor("BallColorQuickSelected");
			FontColorNormalFace = GetColor("FontColorNormalFace");
			FontColorNormalOutline = GetColor("FontColorNormalOutline");
			FontColorManualFace = GetColor("FontColorManualFace");
			FontColorManualOutline = GetColor("FontColorManualOutline");
			FontColorQuickFace = GetColor("FontColorQuickFace");
			FontColorQuickOutline = GetColor("FontColorQuickOutline");
			BallColorManualSelected = GetColor("BallColorManualSelected");
			BallColorQuickSelected = GetColor("BallColorQuickSelected");
			PPFontColorNormalFace = GetColor("PPFontColorNormalFace");
			PPFontColorNormalOutline = GetColor("PPFontColorNormalOutline");
			PPFontColorSelectedFace = GetColor("PPFontColorSelectedFace");
			PPFontColorSelectedOutline = GetColor("PPFontColorSelectedOutline");

			FontColorPowerPrizeJackpotFace = GetColor("FontColorPowerPrizeJackpotFace");
			FontColorPowerPrizeBallInstructionsFace = GetColor("FontColorPowerPrizeBallInstructionsFace");
			FontColorPowerPrizeStep1Main = GetColor("FontColorPowerPrizeStep1Main");
			FontColorPowerPrizeStep1Sub = GetColor("FontColorPowerPrizeStep1Sub");
			FontColorPowerPrizeIntro = GetColor("FontColorPowerPrizeIntro");

			UseBallOutlineGraphics = Serialization.DeserializeElement<bool>("UseBallOutlineGraphics");

			IsPowerPrizeCard = Serialization.DeserializeElement<bool>("IsPowerPrizeCard");
			IsPowerPrizeBonus = Serialization.DeserializeElement<bool>("IsPowerPrizeBonus");

			// The offset is read as a raw float, so it has no white-style fallback; a missing key
			// gives whatever DeserializeElement yields for a float.
			PowerPrizeIntroLblsOffset = Serialization.DeserializeElement<float>("PowerPrizeIntroLblsOffset");
		}

	}
}
