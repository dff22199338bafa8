namespace Altetia.AssetManagement
{
	/// <summary>
	/// A pending asset load that registers itself with the AssetManager, reports through its
	/// callbacks and disposes itself when done.
	/// </summary>
	public interface IAsyncAssetLoader
	{
		void Load();
	}
}
