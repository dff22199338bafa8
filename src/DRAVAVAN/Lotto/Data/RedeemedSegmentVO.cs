/*
 * Reads one redeemed segment promo from server data, storing the segmentCode key in Segment.
 * UserDataSRVO passes a list of these into User.RedeemedSegments.
 */
using Altetia.Data;
using UnityEngine;
using System;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class RedeemedSegmentVO : KAbstractDataVO {
        public string Name;
        public string ImagePath;
        public string Copy;
        public string Segment;
        public int RewardType;
        public int Quantity;
		/// <summary>
		/// Not read by DeserializeProperties, so it stays false after each parse until it is set in
		/// memory.
		/// </summary>
		public bool HasBeenSeen;

        public override void DeserializeProperties() {
            Name = Serialization.DeserializeElement<string>("name");

            ImagePath = Serialization.DeserializeElement<string>("imagePath");
            
            Copy = Serialization.DeserializeElement<string>("copy");
            
            RewardType = Serialization.DeserializeElement<int>("rewardType");

            Quantity = Serialization.DeserializeElement<int>("quantity");

            Segment = Serialization.DeserializeElement<string>("segmentCode");
        }
    }
}
