/*
 * Fetches the background and UI sprite atlas lookups for a scratch card library from AssetManager
 * synchronously, then completes at once. The results are exposed through BGLookup and UILookup.
 */
using UnityEngine;
using Altetia.Command;
using Altetia.AssetManagement;
using Altetia.UGUI.AssetManagement;

namespace DRAVAVAN.Lotto.Command
{
	public class LoadScratchCardSpriteAtlasLookupCommand : AbstractCommand
	{
		private const string LOOKUP_BG = "BG";
		private const string LOOKUP_UI = "UI";
		private const string PREFAB_SUFFIX = "_KUSpriteLookup.prefab";
		
		private LibraryVO m_LibraryVO;
		
		private SpriteAtlasLookup m_BGLookup;
		private SpriteAtlasLookup m_UILookup;
		
		public LoadScratchCardSpriteAtlasLookupCommand (LibraryVO _vo) 
		{
			m_LibraryVO = _vo;
		}
		
		public SpriteAtlasLookup BGLookup
		{
			get
			{
				return m_BGLookup;
			}
		}
		
		public SpriteAtlasLookup UILookup
		{
			get
			{
				return m_UILookup;
			}
		}
		
		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
		
		protected override void ExecuteActual () 
		{
			// An underscore follows the library key here, so key K gives
			// K_BG_KUSpriteLookup.prefab and K_UI_KUSpriteLookup.prefab, whereas the lotto card
			// command leaves it out.
			string bgKey = m_LibraryVO.Key + "_" + LOOKUP_BG + PREFAB_SUFFIX;
			string uiKey = m_LibraryVO.Key + "_" + LOOKUP_UI + PREFAB_SUFFIX;
			
			m_BGLookup = AssetManager.Instance.GetManagedComponent<SpriteAtlasLookup>(bgKey);
			m_UILookup = AssetManager.Instance.GetManagedComponent<SpriteAtlasLookup>(uiKey);
			
			CompleteCommand();
		}
	}
}
