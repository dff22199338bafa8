/*
 * Shared caching constants: the asset bundle cache group name, -1 for no byte limit and
 * TimeSpan.MaxValue for no expiry.
 */
using System;

namespace Altetia.Caching
{
	public static class CachingConstants
	{
        public const string CACHE_GROUP_ASSET_BUNDLES = "CG_AssetBundles";
	    public const long MAX_BYTES_UNLIMITED = -1;
        public static readonly TimeSpan NO_EXPIRY = TimeSpan.MaxValue;
	}
}
