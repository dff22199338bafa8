/*
 * Keeps one library handle per theme instance so carousel cards can reuse it. A handle is built on
 * first request, and because release does nothing, it stays cached for the life of the lookup.
 */
using System.Collections.Generic;
using System.Linq;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class LottoCarouselThemeLoaderLookup
	{
		private readonly Dictionary<ThemeInstanceVO, LibraryHandle> m_Lookup = new Dictionary<ThemeInstanceVO, LibraryHandle>();

		public LibraryHandle GetHandle(ThemeInstanceVO _theme)
		{
			if(m_Lookup.ContainsKey(_theme))
			{
				return m_Lookup[_theme];
			}
			// The third argument is the bundle ID with "Carousel" appended.
			LibraryHandle handle = LibraryHandle.Create(_theme.Theme.Name, _theme.Theme.BundleID, _theme.Theme.BundleID + "Carousel");

			m_Lookup.Add(_theme, handle);
			return handle;
		}

		public void ReleaseHandle(LibraryHandle _handle)
		{
			//purposely empty, doing this to stop it from freeing data.
		}
	}
}
