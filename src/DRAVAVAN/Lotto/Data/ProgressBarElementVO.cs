/*
 * One step of the progress bar, read from completed, type and label. The constants give the type
 * strings Card, Prize and VIPCard to compare Type against; the read does not check that Type is
 * one of them.
 */
using Altetia.Data;
using System;

namespace DRAVAVAN.Lotto.Data {
	public class ProgressBarElementVO : KAbstractDataVO {

		public const string TYPE_CARD = "Card";
		public const string TYPE_PRIZE = "Prize";
		public const string TYPE_VIP = "VIPCard";

		public bool IsCompleted;
		public string Type;
		public string Label;

		public ProgressBarElementVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			IsCompleted = Serialization.DeserializeElement<bool>("completed");
			Type = Serialization.DeserializeElement<string>("type");
			Label = Serialization.DeserializeElement<string>("label");
		}

	}
}
