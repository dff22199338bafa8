/*
 * Reward as two integers. Type comes from the "rewardType" key and Quantity from "quantity", with
 * no check on either.
 */
using Altetia.Data;
using System;

namespace DRAVAVAN.Lotto.Data {
	public class RewardVO : KAbstractDataVO {

		public int Type;
		public int Quantity;

		public RewardVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			Type = Serialization.DeserializeElement<int>("rewardType");
			Quantity = Serialization.DeserializeElement<int>("quantity");
		}
	}
}
