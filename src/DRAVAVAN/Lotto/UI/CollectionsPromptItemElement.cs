/*
 * Displays one collection item from a theme's sprite collection, scaled to fit a sizer sprite.
 * Locked or unlocked state is chosen by ownership. SetState does all the work, and the theme's
 * sprite collection must already be loaded in the AssetManager.
 */
using Altetia.Core;
using Altetia.TK2D;
using UnityEngine;
using DG.Tweening;
using Altetia.Util;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class CollectionsPromptItemElement : KMonoBehaviour
	{
		#region INSPECTOR

		[SerializeField]
		public GameObject LockedState;

		[SerializeField]
		public GameObject UnlockedState;

        [SerializeField]
        public tk2dBaseSprite Silhoutte;

        [SerializeField]
		public tk2dBaseSprite Item;

		[SerializeField]
		public tk2dBaseSprite Sizer;

		[SerializeField]
		public tk2dBaseSprite Sticker;
		#endregion

		#region LIFECYCLE

		public CollectionsPromptItemElement ()
		{
		}

		#endregion

        public void SetState(CollectionItemInstanceVO _vo, ThemeInstanceVO _themeVO)
        {
			Sticker.color = ColorUtil.HexToColor24(_themeVO.Theme.CollectionsCircleColor);
			tk2dSpriteCollectionData col = AssetManager.Instance.GetManagedComponent<tk2dSpriteCollectionData>(_themeVO.Theme.SCDCollectionsID);
			Item.SetSprite(col, _vo.CollectionItem.Name);
            Silhoutte.SetSprite(col, _vo.CollectionItem.Name);
			AbstractAssetPlatformSwapper.SwapShader(Item.gameObject);
            AbstractAssetPlatformSwapper.SwapShader(Silhoutte.gameObject);

			// Scale is reset to one first so the measured bounds show the sprite's natural size
			// rather than a scale left from an earlier call.
			Item.scale = Vector3.one;
            Silhoutte.scale = Vector3.one;

			Bounds itemBounds = Item.GetComponent<Renderer>().bounds;
			Bounds sizerBounds = Sizer.GetComponent<Renderer>().bounds;
			float diffX = sizerBounds.size.x / itemBounds.size.x;
			float diffY = sizerBounds.size.y / itemBounds.size.y;
			// The item shrinks uniformly to fit inside the sizer but never grows. A 4×2 item in a
			// 2×2 sizer gives ratios 0.5 and 1, so its scale is 0.5; a 1×1 item stays at 1.
			float scale = Mathf.Min(Mathf.Min(diffX, diffY), 1f);
			Item.scale = new Vector3(scale, scale, 1f);
            Silhoutte.scale = new Vector3(scale, scale, 1f);

            LockedState.SetActive(!_vo.IsOwned);
            UnlockedState.SetActive(_vo.IsOwned);
        }
	}
}
