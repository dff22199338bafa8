/*
 * Replaces "{key}" placeholders in text with values from a lookup. The static ParseVars methods do
 * the work, and the instance Parse methods reuse the lookup given to the constructor. The
 * StringBuilder overload edits the builder it receives in place and returns that same builder.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Altetia.Core;

namespace Altetia.Util
{
	public class StringContextualizer
	{
		private const char VAR_START = '{';
		private const char VAR_STOP = '}';

		private readonly Dictionary<string, string> m_Lookup;

		public StringContextualizer(Dictionary<string, string> lookup)
		{
			m_Lookup = lookup;
		}

		public static string ParseVars(string copy, Dictionary<string, string> lookup)
		{
			StringBuilder sb = new StringBuilder(copy);
			ParseVars(sb, lookup);
			return sb.ToString();
		}

		public static StringBuilder ParseVars(StringBuilder copy, Dictionary<string, string> lookup)
		{
			foreach (KeyValuePair<string, string> p in lookup)
			{				
				// Each pair replaces every occurrence of its placeholder; "Hi {name}" with
				// name=Ann gives "Hi Ann". Placeholders missing from the lookup stay unchanged.
				copy.Replace(VAR_START + p.Key + VAR_STOP, p.Value);
			}

			return copy;
		}

		public Dictionary<string, string> Lookup
		{
			get
			{
				return m_Lookup;
			}
		}

		public string Parse(string copy)
		{
			return ParseVars(copy, Lookup);
		}

		public StringBuilder Parse(StringBuilder copy)
		{
			return ParseVars(copy, Lookup);
		}
	}
}
