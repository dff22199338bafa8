/*
 * String-level URL helpers that neither encode nor decode keys or values. Appending picks '?' or
 * '&' depending on whether the URL already contains '?'. Parsing takes everything after the first
 * '?' and splits it on '&' and '='.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Altetia.Util
{
	public static class URLUtil
	{
		public static string AppendQueryParams(string url, string key, string value)
		{
			// ("a.com", "x", "1") gives "a.com?x=1"; ("a.com?x=1", "y", "2") gives
			// "a.com?x=1&y=2".
			return url + GetNextQueryParamSeparator(url) + key + '=' + value;
		}

		public static string AppendQueryParams(string url, IEnumerable<KeyValuePair<string, string>> qParams)
		{
			url += GetNextQueryParamSeparator(url);
			foreach (KeyValuePair<string, string> p in qParams)
			{
				url += p.Key + '=' + p.Value + '&';
			}
			// Drops the last character, which is the trailing '&' after the pairs, or the
			// separator itself when qParams is empty, so "a.com" comes back unchanged.
			url = url.Substring(0, url.Length - 1);
			return url;
		}

		private static char GetNextQueryParamSeparator(string url)
		{
			return (url.IndexOf("?") == -1)  ? '?' : '&';
		}

		public static Dictionary<string ,string> GetQueryParamsFromURL(string _url)
		{
			Dictionary<string ,string> ret = new Dictionary<string, string>();

			string queryString = GetQueryStringFromURL(_url);
			ret = GetQueryParamsFromQueryString(queryString);
            
			return ret;
		}
        
		public static Dictionary<string ,string> GetQueryParamsFromQueryString(string _queryString)
		{
            Dictionary<string ,string> ret = new Dictionary<string, string>();
            
			if (_queryString != null)
			{
				string[] csvPairs = _queryString.Split('&');
                foreach(string csvpair in csvPairs)
				{
					string[] pair =  csvpair.Split('=');
					// Parts without exactly one '=', such as "flag" or "a=b=c", are skipped; a
					// repeated key keeps its last value.
					if (pair.Length == 2)
					{
						ret[pair[0]] = pair[1];
					}
				}	
			}
			return ret;
		}

		public static string GetQueryStringFromURL(string _url)
		{
			if (_url != null)
			{
				int qindex = _url.IndexOf('?');
				if (qindex != -1)
				{
					// Takes everything after the first '?', including any fragment.
					string ret = _url.Substring(qindex + 1);
					return ret;
				}
			}
            
			return null;
		}

		public static string GetLastURLSegment(string _url)
		{
			if (_url != null)
			{
				int lastSlash = _url.LastIndexOf("/");
				if (lastSlash != -1)
				{
					_url = _url.Substring(lastSlash + 1);
					int qindex = _url.IndexOf('?');
					if (qindex != -1)
					{
						_url = _url.Substring(0, qindex);
					}
					return _url;
				}
			}

			return null;
		}
	}
}
