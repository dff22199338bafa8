namespace Altetia.AssetManagement
{
	/// <summary>
	/// What a loaded package does with an asset key that is already in the global lookup.
	/// </summary>
	public enum GlobalAssetLookupMergeRuleEnum
	{
		OVERWRITE_EXISTING,
		IGNORE_DUPLICATES,
		ERROR_ON_DUPLICATE
	}
}
