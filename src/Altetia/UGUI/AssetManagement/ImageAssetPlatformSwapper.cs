/*
 * Sets a UGUI Image's sprite to one found by name in a named SpriteAtlasLookup obtained from the
 * asset manager. It does this in Awake and whenever SwapAsset is called.
 */
using UnityEngine;
using UnityEngine.UI;

using Altetia.AssetManagement;

namespace Altetia.UGUI.AssetManagement
{
	public class ImageAssetPlatformSwapper : AbstractAssetPlatformSwapper
	{
		[SerializeField]
		public string SpriteName;
		[SerializeField]
		public string SpriteAtlasLookupName;

		protected AssetManager m_AssetManager;
		protected Image m_UGUIImage;

		public override void Awake ()
		{
			m_AssetManager = AssetManager.Instance;
			m_UGUIImage = GetComponent<Image> ();
			SwapAsset ();
		}

		protected override void DisposeSelf ()
		{
			m_AssetManager = null;
			m_UGUIImage = null;
			base.DisposeSelf ();
		}


		public void SwapAsset ()
		{
			SpriteAtlasLookup lookup = null;

			lookup = m_AssetManager.GetManagedComponent<SpriteAtlasLookup> (SpriteAtlasLookupName);

			Sprite sprite = lookup.GetSpriteByName (SpriteName);

			if (m_UGUIImage != null)
			{
				m_UGUIImage.sprite = sprite;
			}

			// Shaders are refreshed after every swap, even when no Image component is present.
			UpdateShaders ();
		}
	}
}
