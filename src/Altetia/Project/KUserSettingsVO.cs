/*
 * Holds per-user settings whose defaults come from field initializers: editor log clearing on
 * start, loading external bundles locally, asset mode overrides with a multiplier and package
 * fallback order, and compiler flag sets keyed by name. SerializeProperties writes each field
 * under a key equal to its name, and DeserializeProperties reads the same keys back, overwriting
 * every default. UserCompilerFlags nests one KUserCompilerFlagsVO per key, so its entries go
 * through the dictionary VO helpers rather than the plain dictionary ones.
 */
using System.Collections.Generic;

using Altetia.AssetManagement;
using Altetia.Core;
using Altetia.Data;

namespace Altetia.Project
{
	public class KUserSettingsVO : KAbstractDataVO
	{
		/// <summary>
		/// Only this flag defaults to true; the two other bools start false.
		/// </summary>
		public bool ShouldClearEditorLogOnStart = true;
		public bool ShouldLoadExternalBundlesLocally;
		public bool ShouldUseAssetModeOverrides;
		public float OverrideAssetModeAssetMultiplier = 2.0f;
		public List<string> OverrideAssetModePackageFallbackOrder = AssetModeVO.DEFAULT_PACKAGE_FALLBACK_ORDER_2X;
		public Dictionary<string, KUserCompilerFlagsVO> UserCompilerFlags = new Dictionary<string, KUserCompilerFlagsVO>();
		
		// ------------------------------------------------------
		// CONSTRUCTION
		// ------------------------------------------------------
		public KUserSettingsVO() : base()
		{
		}
		
		// ------------------------------------------------------
		// VIRTUALS
		// ------------------------------------------------------
		public override void SerializeProperties()
		{
			Serialization.SerializeElement("ShouldClearEditorLogOnStart", ShouldClearEditorLogOnStart);
			Serialization.SerializeElement("ShouldLoadExternalBundlesLocally", ShouldLoadExternalBundlesLocally);
			Serialization.SerializeElement("ShouldUseAssetModeOverrides", ShouldUseAssetModeOverrides);
			Serialization.SerializeElement("OverrideAssetModeAssetMultiplier", OverrideAssetModeAssetMultiplier);
			Serialization.SerializeList("OverrideAssetModePackageFallbackOrder", OverrideAssetModePackageFallbackOrder);
			// Written with the VO variant so each value is handled as a data object, matching
			// DeserializeDictionaryVO below.
			Serialization.SerializeDictionaryVO("UserCompilerFlags", UserCompilerFlags);
		}
		
		/// <summary>
		/// Keys must match those in SerializeProperties exactly; renaming a key in one method but
		/// not the other loses that setting on the next load.
		/// </summary>
		public override void DeserializeProperties()
		{
			ShouldClearEditorLogOnStart = Serialization.DeserializeElement<bool>("ShouldClearEditorLogOnStart");
			ShouldLoadExternalBundlesLocally = Serialization.DeserializeElement<bool>("ShouldLoadExternalBundlesLocally");
			ShouldUseAssetModeOverrides = Serialization.DeserializeElement<bool>("ShouldUseAssetModeOverrides");
			OverrideAssetModeAssetMultiplier = Serialization.DeserializeElement<float>("OverrideAssetModeAssetMultiplier");
			OverrideAssetModePackageFallbackOrder = Serialization.DeserializeList<string>("OverrideAssetModePackageFallbackOrder");
			UserCompilerFlags = Serialization.DeserializeDictionaryVO<KUserCompilerFlagsVO>("UserCompilerFlags");
		}
	}
}
