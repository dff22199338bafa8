/*
 * Reply that carries only the base errorCode and errorDescription; the override adds nothing
 * beyond the base read.
 */
using Altetia.Data;
using DRAVAVAN.Lotto;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class PlayLottoPathBonusGameSRVO : BaseServer20DataVO {

		public PlayLottoPathBonusGameSRVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			base.DeserializeProperties();
		}
	}
}
