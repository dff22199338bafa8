/*
 * Fetches the background and UI sprite atlas lookups for a lotto card library from AssetManager
 * synchronously, then completes at once. Callers read the results through BGLookup and UILookup.
 */
using UnityEngine;
using Altetia.Command;
using Altetia.AssetManagement;
using Altetia.UGUI.AssetManagement;

namespace DRAVAVAN.Lotto.Command
{
	public class LoadLottoCardSpriteAtlasLookupCommand : AbstractCommand
	{
		private const string LOOKUP_BG = "BG";
		private const string LOOKUP_UI = "UI";
		private const string PREFAB_SUFFIX = "_KUSpriteLookup.prefab";
		
		private LibraryVO m_LibraryVO;
		
		private SpriteAtlasLookup m_BGLookup;
		private SpriteAtlasLookup m_UILookup;
		
		public LoadLottoCardSpriteAtlasLookupCommand (LibraryVO _vo) 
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
			// The parts are joined with no separator, so a library key K gives
			// KBG_KUSpriteLookup.prefab and KUI_KUSpriteLookup.prefab, unlike in the scratch card
			// command.
			string bgKey = m_LibraryVO.Key + LOOKUP_BG + PREFAB_SUFFIX;
			string uiKey = m_LibraryVO.Key + LOOKUP_UI + PREFAB_SUFFIX;
			
			m_BGLookup = AssetManager.Instance.GetManagedComponent<SpriteAtlasLookup>(bgKey);
			m_UILookup = AssetManager.Instance.GetManagedComponent<SpriteAtlasLookup>(uiKey);
			
			CompleteCommand();
		}
	}
}
