namespace Altetia.AssetManagement
{
	/// <summary>
	/// How far a package is available. LibraryHandle compares the numbers, so the order runs from
	/// NONE up to IN_MEMORY.
	/// </summary>
	public enum AssetPackageStateEnum
	{
		NONE = 0,
		ON_DISK = 1,
		IN_MEMORY = 2
	}
}
