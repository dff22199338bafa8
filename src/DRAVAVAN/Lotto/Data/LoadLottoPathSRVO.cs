/*
 * Reply to loading the lotto path. After the base error fields, partial win data, the current game
 * element, the progress bar and the bonus play flag are read only when ErrorCode is 0.
 */
using Altetia.AssetManagement;
using Altetia.Data;
using Altetia.Util;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class LoadLottoPathSRVO : BaseServer20DataVO {

		public PartialWinDataVO PartialWinData;
		public LottoPathElementDataVO Element;
		public ProgressBarVO Progress;
		public bool HadIWEError;
		public LibraryHandle LibraryHandle;
		public bool BonusPlayAllowed;

		public LoadLottoPathSRVO() { }

		// ============================================================
		public override void DeserializeProperties() {
            base.DeserializeProperties();

			if (ErrorCode == 0) {
				PartialWinData = Serialization.DeserializeElementVO<PartialWinDataVO>("partialWin");
				Element = Serialization.DeserializeElementVO<LottoPathElementDataVO>("game");

				// Handle edge case if "game" data is present but has empty data
				if (Element != null && string.IsNullOrEmpty(Element.Type)) {
					Element = null;
				}

				// Progress and BonusPlayAllowed are read whether or not Element was cleared above.
				Progress = Serialization.DeserializeElementVO<ProgressBarVO>("progressBar");
				BonusPlayAllowed = Serialization.DeserializeElement<bool>("bonusPlayAllowed");
			}
		}
	}
}
