/*
 * One game element on the lotto path: the game and asset bundle to load, config and tracking
 * names, pick counts for the main and secondary numbers, contest values, message copy with a
 * reward, an ad fallback list and the prize outcome. LoadLottoPathSRVO reads it from "game" and
 * drops it when Type is empty. Deserializing is a flat read of keys with two derived cases. The
 * advertTypes string is split into AdFallback, and the one "prize" element is read twice into two
 * prize shapes.
 */
using Altetia.Data;
using Altetia.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
	public class LottoPathElementDataVO : KAbstractDataVO {

		public int SetItemID;
		public int GameID;
		public string Name;
		public string AssetBundleData;
		public string AssetBundlePrefix;
		public string ConfigData;
		public string TrackingName;
		public string Type; // Track type
		public float ContestEndValue;
		public float ContestStartValue;
		public int NumbersToPick;
		public int NumbersToPickFrom;
		public double PowerPrizeValue;

		public int SecondaryNumbersToPick;
		public int SecondaryNumbersToPickFrom;

		public List<int> PreviousSecondaryPicks;

		public string ExtraData;

		public string ContestBannerImagePath;
		/// <summary>
		/// Deserializing fills only ContestBannerImagePath; this texture field is not assigned
		/// here.
		/// </summary>
		public Texture2D ContestBannerImage;

		public List<string> AdFallback;

		public bool IsWinner;
		public bool WasAutoClaimed;
		public LottoPathIWEPrizeVO IWEPrizeVO;
		public DRAVAVANPrizeVO Prize;
		public string MessageHeader;
		public string MessageBody;
		public string MessageButton;
		public int MessageRewardType;
		public int MessageRewardQuantity;

		public LottoPathElementDataVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			WasAutoClaimed = Serialization.DeserializeElement<bool>("autoClaim");
			GameID = Serialization.DeserializeElement<int>("gameId");
            SetItemID = Serialization.DeserializeElement<int>("setItemId");
			Name = Serialization.DeserializeElement<string>("name");
			AssetBundleData = Serialization.DeserializeElement<string>("assetBundle");
			AssetBundlePrefix = Serialization.DeserializeElement<string>("assetBundlePrefix");
			ConfigData = Serialization.DeserializeElement<string>("configData");
			TrackingName = Serialization.DeserializeElement<string>("trackingName");
			Type = Serialization.DeserializeElement<string>("type");
			ContestEndValue = Serialization.DeserializeElement<float>("contestEndValue");
			ContestStartValue = Serialization.DeserializeElement<float>("contestStartValue");

			NumbersToPick = Serialization.DeserializeElement<int>("numbersToPick");
			NumbersToPickFrom = Serialization.DeserializeElement<int>("numbersToPickFrom");
			PowerPrizeValue = Serialization.DeserializeElement<double>("powerPrizeValue");

			SecondaryNumbersToPick = Serialization.DeserializeElement<int>("secondaryNumbersToPick");
			SecondaryNumbersToPickFrom = Serialization.DeserializeElement<int>("secondaryNumbersToPickFrom");
			// PreviousSecondaryPicks is a plain int list; nothing here checks its length or values
			// against the secondary pick counts.
			PreviousSecondaryPicks = Serialization.DeserializeList<int>("previousSecondaryPicks");

			ExtraData = Serialization.DeserializeElement<string>("extraData");

			MessageHeader = Serialization.DeserializeElement<string>("headerCopy");
			MessageBody = Serialization.DeserializeElement<string>("messageCopy");
			MessageButton = Serialization.DeserializeElement<string>("buttonCopy");
			MessageRewardType = Serialization.DeserializeElement<int>("rewardType");
			MessageRewardQuantity = Serialization.DeserializeElement<int>("rewardQuantity");

			// advertTypes is split on the exact separator ", " and empty parts are dropped. "a, b"
			// gives [a, b], but "a,b" stays one entry "a,b", and ", a" gives [a]. A null or empty
			// string leaves AdFallback unassigned, so it is null on a fresh object.
			string advertTypes = Serialization.DeserializeElement<string>("advertTypes");
			if (!string.IsNullOrEmpty(advertTypes)) {
				AdFallback = new List<string>(advertTypes.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries));
			}

			IsWinner = Serialization.DeserializeElement<bool>("isWinner");
			// Both prize fields read the same "prize" element. IWEPrizeVO takes only prizeValue
			// and a prizeType whose description comes from "description". Prize takes the full
			// record, whose prize type reads "certificate" instead.
			IWEPrizeVO = Serialization.DeserializeElementVO<LottoPathIWEPrizeVO>("prize");
			Prize = Serialization.DeserializeElementVO<DRAVAVANPrizeVO>("prize");

			ContestBannerImagePath = Serialization.DeserializeElement<string>("contestBannerImagePath");
		}

	}
}
