namespace Altetia.AssetManagement
{
	/// <summary>
	/// How a LibraryHandle downloads its packages; IN_PARALLEL starts them all at once.
	/// </summary>
	public enum LibraryDownloadStrategyEnum
	{
		IN_PARALLEL
	}
}
