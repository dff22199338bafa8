using System.Collections.Generic;
using Altetia.Core;

namespace Altetia.Locale
{
    /// <summary>
    /// Defines a locale object.
    /// </summary>
    public class Locale : KAbstractDisposable
    {
        string m_ID;
        Dictionary<string, string> m_CopyLookup;

        public Locale(string _ID)
        {
            m_ID = _ID;
            m_CopyLookup = new Dictionary<string, string>();
        }

        /// <summary>
        /// Identifier used as the key in the manager's locale table.
        /// </summary>
        public string ID{
            get{
                return m_ID;
            }
        }

        protected override void DisposeSelf()
        {
            m_CopyLookup = null;
            base.DisposeSelf();
        }

        /// <summary>
        /// Gets the copy value from the locale.
        /// </summary>
        /// <param name="_copyKey">Key for the copy value</param>
        /// <returns>Returns the copy, or the key.</returns>
        public string GetCopy(string _copyKey)
        {
            // A missing key returns the key itself so untranslated text still shows something.
            if (m_CopyLookup.ContainsKey(_copyKey))
            {
                return m_CopyLookup[_copyKey];
            }
            return _copyKey;
        }

        /// <summary>
        /// Sets the copy value for the given copy key. If this key does not exist, it will be added.
        /// </summary>
        /// <param name="_copyKey">Copy key</param>
        /// <param name="_copy">Copy value</param>
        public void SetCopy(string _copyKey, string _copy)
        {
            // Overwrites any existing value for the key.
            m_CopyLookup[_copyKey] = _copy;
        }
    }
}
