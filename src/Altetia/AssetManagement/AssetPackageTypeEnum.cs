namespace Altetia.AssetManagement
{
	/// <summary>
	/// Where a package's assets come from: BUILT_IN from Resources, INTERNAL kept in memory only,
	/// EXTERNAL from an asset bundle downloaded to the cache. Library files store the number.
	/// </summary>
	public enum AssetPackageTypeEnum
	{
		BUILT_IN = 0,
		INTERNAL = 1,
		EXTERNAL = 2
	}
}
