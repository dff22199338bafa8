using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Facebook
{
	/// <summary>
	/// Small helpers for building Facebook requests and log lines.
	/// </summary>
	public static class Utilities
	{
		/// <summary>
		/// Joins the items with commas and no spaces, e.g. "email,public_profile". A null list gives
		/// an empty string.
		/// </summary>
		public static string ToCommaSeparateList(IEnumerable<string> _items)
		{
			return _items == null ? string.Empty : string.Join(",", _items);
		}
	}
}
