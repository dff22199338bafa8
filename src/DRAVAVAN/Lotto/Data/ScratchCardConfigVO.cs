/*
 * Scratch card theme config: eight colours saved as hex strings through the ThemeConfigVO helpers,
 * plus the card layout enum stored as its integer value under "Type". Serialize and Deserialize
 * use the same keys, so a config round-trips.
 */
using Altetia.Util;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class ScratchCardConfigVO : ThemeConfigVO {

		/// <summary>
		/// The enum is stored by ordinal: MATCH_3_OF_6 is 0 and MATCH_7_OF_15 is 1. Inserting or
		/// reordering members changes what saved values mean.
		/// </summary>
		public enum ScratchCardType {
			MATCH_3_OF_6,
			MATCH_7_OF_15
		}

		public ScratchCardType Type;
		/// <summary>
		/// These colours have no initialiser, so they are default(Color) until deserialized; a key
		/// missing on load gives white.
		/// </summary>
		public Color ScratchContainerBorderColor;
		public Color ScratchContainerFillColor;
		public Color TitleTextColor;
		public Color PrizeValueTextColorCash;
		public Color PrizeValueTextColorTokens;
		public Color PrizeTypeTextColor;
		public Color PrizeNumberTextColor;
		public Color PrizeMatchTextColor;

		// ============================================================
		public ScratchCardConfigVO() { }

		// ============================================================
		public override void SerializeProperties() {
			SaveColor("ScratchContainerBorderColor", ScratchContainerBorderColor);
			SaveColor("ScratchContainerFillColor", ScratchContainerFillColor);
			SaveColor("TitleTextColor", TitleTextColor);
			SaveColor("PrizeValueTextColorCash", PrizeValueTextColorCash);
			SaveColor("PrizeValueTextColorTokens", PrizeValueTextColorTokens);
			SaveColor("PrizeTypeTextColor", PrizeTypeTextColor);
			SaveColor("PrizeNumberTextColor", PrizeNumberTextColor);
			SaveColor("PrizeMatchTextColor", PrizeMatchTextColor);
			Serialization.SerializeElement<int>("Type", (int)Type);
		}

		// ============================================================
		public override void DeserializeProperties() {
			ScratchContainerBorderColor = GetColor("ScratchContainerBorderColor");
			ScratchContainerFillColor = GetColor("ScratchContainerFillColor");
			TitleTextColor = GetColor("TitleTextColor");
			PrizeValueTextColorCash = GetColor("PrizeValueTextColorCash");
			PrizeValueTextColorTokens = GetColor("PrizeValueTextColorTokens");
			PrizeTypeTextColor = GetColor("PrizeTypeTextColor");
			PrizeNumberTextColor = GetColor("PrizeNumberTextColor");
			PrizeMatchTextColor = GetColor("PrizeMatchTextColor");
			// The cast does not validate its input. A stored 2 becomes a ScratchCardType value
			// that matches neither member, with no error raised.
			Type = (ScratchCardType)Serialization.DeserializeElement<int>("Type");
		}
	}
}
