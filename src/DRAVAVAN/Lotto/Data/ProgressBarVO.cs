/*
 * Progress bar that LoadLottoPathSRVO reads from "progressBar": a list of step elements in the
 * order received, plus a type string for the whole bar.
 */
using Altetia.Data;
using System;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class ProgressBarVO : KAbstractDataVO {

		public List<ProgressBarElementVO> Items;
		public string Type;

		public ProgressBarVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			Items = Serialization.DeserializeListVO<ProgressBarElementVO>("items");
			Type = Serialization.DeserializeElement<string>("type");
		}
	}
}
