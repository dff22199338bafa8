/*
 * Three integer lists read from a server message: unlocked levels, their chip rewards and unlocked
 * themes. Nothing here checks that levels and rewards line up by index or length.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class ServerMessageVO : KAbstractDataVO {

		public List<int> UnlockedLevels;
		public List<int> UnlockedLevelChipRewards;
		public List<int> UnlockedThemes;

		public ServerMessageVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			UnlockedLevels = Serialization.DeserializeList<int>("unlockedLevels");
			UnlockedLevelChipRewards = Serialization.DeserializeList<int>("unlockedLevelChipRewards");
			UnlockedThemes = Serialization.DeserializeList<int>("unlockedThemes");
		}

	}
}
