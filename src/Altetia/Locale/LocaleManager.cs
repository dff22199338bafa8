/*
 * Keeps locales by ID and routes copy lookups and writes to one of them. When no ID is given, it
 * falls back to a built-in default locale registered at construction. Disposal disposes every
 * registered locale, the default included.
 */
using System.Collections.Generic;
using Altetia.Core;

namespace Altetia.Locale
{
    public class LocaleManager: KAbstractDisposable
    {
        const string DEFAULT_LOCALE = "DEFAULT_LOCALE";

        Dictionary<string, Locale> m_Locales;
        Locale m_DefaultLocale;

        public LocaleManager()
        {
            m_Locales = new Dictionary<string, Locale>();
            m_DefaultLocale = new Locale(DEFAULT_LOCALE);
            AddLocale(m_DefaultLocale);
        }

        public void AddLocale(Locale _locale)
        {
            // A locale whose ID is already registered replaces the earlier one.
            m_Locales[_locale.ID] = _locale;
        }

        public string GetCopy(string _copyKey, string _localeID = null)
        {
            // A non-null ID that was never added makes the dictionary indexer throw
            // KeyNotFoundException.
            Locale locale = _localeID != null ? m_Locales[_localeID] : m_DefaultLocale;
            return locale.GetCopy(_copyKey);
        }

        public void SetCopy(string _copyKey, string _copy, string _localeID = null)
        {
            Locale locale = _localeID != null ? m_Locales[_localeID] : m_DefaultLocale;
            locale.SetCopy(_copyKey, _copy);
        }

        protected override void DisposeSelf()
        {
            if(m_Locales != null)
            {
                foreach(KeyValuePair<string, Locale> kvp in m_Locales)
                {
                    kvp.Value.Dispose();
                }
            }
            m_Locales = null;
            m_DefaultLocale = null;
            base.DisposeSelf();
        }
    }
}
