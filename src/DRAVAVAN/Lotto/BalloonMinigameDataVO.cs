/*
 * Pairs balloon minigame rules with a theme instance; the constructor stores both references as
 * given, with no null checks.
 */
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto {
	public class BalloonMinigameDataVO {

		public ThemeInstanceVO ThemeInstance;

		public BalloonGameRulesVO Rules;

		// ============================================================
		public BalloonMinigameDataVO(BalloonGameRulesVO _rulesVO, ThemeInstanceVO _vo) {

			Rules = _rulesVO;
			ThemeInstance = _vo;
		}
	}
}
