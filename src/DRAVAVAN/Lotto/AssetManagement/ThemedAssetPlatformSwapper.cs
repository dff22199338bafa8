using Altetia.TK2D.AssetManagement;
using UnityEngine;

namespace DRAVAVAN.Lotto.AssetManagement
{
	/// <summary>
	/// Sprite swapper for the themed lotto game: it takes its sprite collection from the theme being
	/// played, which the carousel sets in SCD_THEME_BACKGROUND and SCD_THEME_UI before the game view
	/// loads.
	/// </summary>
	public class ThemedAssetPlatformSwapper : TK2DAssetPlatformSwapper
	{
		public static string SCD_THEME_BACKGROUND;
		public static string SCD_THEME_UI;

		/// <summary>
		/// Background sprites use the theme's background collection, all others its UI collection.
		/// </summary>
		[SerializeField]
		public bool IsBackground;

		protected override void AcquireAssetKey()
		{
			SpriteCollectionName = IsBackground ? SCD_THEME_BACKGROUND : SCD_THEME_UI;
		}
	}
}
