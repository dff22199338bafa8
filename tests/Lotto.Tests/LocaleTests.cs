/*
 * Covers LocaleManager lookups. Copy set on the manager itself comes back for a null or omitted
 * locale, and an unknown key comes back as the key. A named, added locale supplies its own copy,
 * and asking for an unregistered locale name throws KeyNotFoundException.
 */
using System.Collections.Generic;
using Altetia.Locale;
using Xunit;

namespace Lotto.Tests
{
	public class LocaleTests
	{
		[Fact]
		public void ReturnsCopyAndFallsBackToTheKey()
		{
			LocaleManager locales = new LocaleManager();
			locales.SetCopy("CP_404ErrorHeader", "Not found");

			Assert.Equal("Not found", locales.GetCopy("CP_404ErrorHeader", null));
			Assert.Equal("CP_MISSING", locales.GetCopy("CP_MISSING"));
		}

		[Fact]
		public void ReadsTheNamedLocaleAndRejectsAnUnknownOne()
		{
			LocaleManager locales = new LocaleManager();
			Locale french = new Locale("fr");
			french.SetCopy("CP_HELLO", "Bonjour");
			locales.AddLocale(french);

			Assert.Equal("Bonjour", locales.GetCopy("CP_HELLO", "fr"));
			// The copy exists only in the French locale, so a lookup without a locale name falls
			// back to the key.
			Assert.Equal("CP_HELLO", locales.GetCopy("CP_HELLO"));
			Assert.Throws<KeyNotFoundException>(() => locales.GetCopy("CP_HELLO", "de"));
		}
	}
}
