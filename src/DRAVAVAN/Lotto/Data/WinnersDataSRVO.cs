/*
 * Winners reply. After the base reads status, the winners list and the featuredWinners entry are
 * read only when status is exactly "ok"; otherwise both stay null.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class WinnersDataSRVO : BaseServerDataVO {


		public List<WinnerDataVO> winners;
		public WinnerDataVO featuredWinners;

		public WinnersDataSRVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			base.DeserializeProperties();

			if (Status == "ok") {
				winners = Serialization.DeserializeListVO<WinnerDataVO>("winners");
				featuredWinners = Serialization.DeserializeElementVO<WinnerDataVO>("featuredWinners");
			}
		}

	}
}
