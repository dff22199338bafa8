/*
 * Reply to playing a lotto card. Whether a contest was entered, and its name, are read only when
 * the base ErrorCode is 0; otherwise they stay false and null.
 */
using Altetia.Data;
using DRAVAVAN.Lotto;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class PlayLottoCardSRVO : BaseServer20DataVO {

		public bool WasContestEntered;
		public string ContestName;

		public PlayLottoCardSRVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			base.DeserializeProperties();

			if (ErrorCode == 0) {
				WasContestEntered = Serialization.DeserializeElement<bool>("contestEntered");
				ContestName = Serialization.DeserializeElement<string>("contestName");
			}
		}
	}
}
