/*
 * Theme definition read from server data: id, name, token multiplier, collection set, unlock
 * level, jackpots and bundle id, then asset names, colour strings and balloon colours. Asset ids
 * become file names by appending a fixed suffix, and the balloon colour string is split into a
 * list. ThemeInstanceVO finds these objects by id through the app's theme lookup.
 */
using Altetia.Data;
using System;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class ThemeVO : KAbstractDataVO {

		public string ID;
		public string Name;
		public int TokenMultiplier;

		public CollectionSetVO CollectionSet;

		public int UnlockLevel;

		public List<JackpotVO> Jackpots;

		public string BundleID;
		public string HostModelID;

		// ASSETS
		public string ThemeCardID;
		public string SCDBackgroundID;
		public string SCDUIID;
		public string SCDCollectionsID;
		public string AudioMusicID;
		public string BonusMusicID;

		// COLOR DATA
		public string CarouselBaseColor;
		/// <summary>
		/// The colour fields stay raw strings here; unlike ThemeConfigVO values, they are not
		/// turned into Color.
		/// </summary>
		public string CarouselShadowColor;
		public string CarouselStarBurstColor;

		public string CollectionsThemeTitleColor;

		public string CollectionsCircleColor;
		public string CollectionsBGColor;

		// BALLOON MINIGAME
		public List<string> BalloonColors;

		// ============================================================
		public ThemeVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ID = Serialization.DeserializeElement<string>("id");
			Name = Serialization.DeserializeElement<string>("name");
			TokenMultiplier = Serialization.DeserializeElement<int>("tokenMultiplier");
			CollectionSet = Serialization.DeserializeElementVO<CollectionSetVO>("collectionSet");

			UnlockLevel = Serialization.DeserializeElement<int>("unlockLevel");

			Jackpots = Serialization.DeserializeListVO<JackpotVO>("jackpots");

			BundleID = Serialization.DeserializeElement<string>("bundleId");

			// The suffix is appended to the raw id, e.g. "abc" becomes "abc.prefab". A missing id
			// gives just ".prefab", because concatenating null yields the suffix alone.
			SCDBackgroundID = Serialization.DeserializeElement<string>("scdBackgroundId") + ".prefab";
			SCDUIID = Serialization.DeserializeElement<string>("scdUiId") + ".prefab";
			SCDCollectionsID = Serialization.DeserializeElement<string>("scdCollectionsId") + ".prefab";

			HostModelID = Serialization.DeserializeElement<string>("hostModelId") + ".prefab";
			// The theme card id gets "_KProc.prefab" rather than plain ".prefab", and the two
			// music ids get ".wav".
			ThemeCardID = Serialization.DeserializeElement<string>("themeCardId") + "_KProc.prefab";
			AudioMusicID = Serialization.DeserializeElement<string>("audioMusicId") + ".wav";
			BonusMusicID = Serialization.DeserializeElement<string>("bonusMusicId") + ".wav";

			// Color data
			CarouselBaseColor = Serialization.DeserializeElement<string>("carouselBaseColor");
			CarouselShadowColor = Serialization.DeserializeElement<string>("carouselShadowColor");
			CarouselStarBurstColor = Serialization.DeserializeElement<string>("carouselStarBurstColor");
			CollectionsThemeTitleColor = Serialization.DeserializeElement<string>("collectionsThemeTitleColor");
			CollectionsCircleColor = Serialization.DeserializeElement<string>("collectionsCircleColor");
			CollectionsBGColor = Serialization.DeserializeElement<string>("collectionsBgColor");

			// Balloon Minigame data
			BalloonColors = new List<string>();
			BalloonColors.AddRange(Serialization.DeserializeElement<string>("balloonColors").Split(','));
		}
	}
}
