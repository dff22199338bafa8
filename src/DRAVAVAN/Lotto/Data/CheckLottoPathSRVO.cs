/*
 * Reply to a lotto path check. After the base reads errorCode, the path flag, time of day, prize
 * value, next play time and partial win data are read only when the code is 0, so on an error they
 * keep their defaults.
 */
using Altetia.Data;
using DRAVAVAN.Lotto;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class CheckLottoPathSRVO : BaseServer20DataVO {

		public bool IsLottoPathActive;
		public string TimeOfDay;
		public long NextPlayTime;
		public double PowerPrizeValue;

		public PartialWinDataVO PartialWinData;

		// ============================================================
		public CheckLottoPathSRVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			base.DeserializeProperties();

			if (ErrorCode == 0) {
				IsLottoPathActive = Serialization.DeserializeElement<bool>("lottoPathActive");
				TimeOfDay = Serialization.DeserializeElement<string>("timeOfDay");
				PowerPrizeValue = Serialization.DeserializeElement<double>("powerPrizeValue");

				// nextPlayTime is taken as milliseconds since the Unix epoch in UTC and turned
				// into DateTime ticks, e.g. 1000 ms gives 621355968000000000 + 10000000 =
				// 621355968010000000 ticks.
				double dtDouble = Serialization.DeserializeElement<double>("nextPlayTime");
                DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(dtDouble);
				NextPlayTime = date.Ticks;

				PartialWinData = Serialization.DeserializeElementVO<PartialWinDataVO>("partialWin");
			}
		}
	}
}
