/*
 * Describes an asset mode as a float multiplier plus an ordered list of package names to fall back
 * through, with preset 1x and 2x values exposed as constants. Both instance fields are serialized,
 * and ToString renders them as one line of text.
 */
using System;
using System.Collections.Generic;
using Altetia.Data;

namespace Altetia.AssetManagement
{
    public class AssetModeVO : KAbstractDataVO
    {
        public const float DEFAULT_ASSET_MULTIPLIER_1X = 1f;
        public const float DEFAULT_ASSET_MULTIPLIER_2X = 2f;

        public const string INTERNAL_FALLBACK_PACKAGE = "PackageKInternal";
        
        /// <summary>
        /// Each preset lists a scale-specific package first and PackageCommon second; the lists are
        /// static, so every reader sees the same instance.
        /// </summary>
        public static readonly List<string> DEFAULT_PACKAGE_FALLBACK_ORDER_1X = new List<string> { "Package1X", "PackageCommon" };
        public static readonly List<string> DEFAULT_PACKAGE_FALLBACK_ORDER_2X = new List<string> { "Package2X", "PackageCommon" };

        public float AssetMultiplier;
        public List<String> PackageFallbackOrder;

        public AssetModeVO()
        {
            PackageFallbackOrder = new List<string>();
        }

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<float>( "AssetMultiplier", AssetMultiplier );
            Serialization.SerializeList<string>( "PackageFallbackOrder", PackageFallbackOrder );
        }

        public override void DeserializeProperties()
        {
            AssetMultiplier = Serialization.DeserializeElement<float>( "AssetMultiplier" );
            PackageFallbackOrder = Serialization.DeserializeList<string>( "PackageFallbackOrder" );
        }

        public override string ToString()
        {
            string tOrderText = string.Empty;

            // Joins the names with commas, e.g. [Package2X, PackageCommon] builds
            // "Package2X,PackageCommon," and the trailing comma is then cut to give
            // "Package2X,PackageCommon"; an empty list leaves the text empty and skips the cut.
            int tIndex, tCount = PackageFallbackOrder.Count;
            for( tIndex = 0; tIndex < tCount; ++tIndex )
            {
                tOrderText += PackageFallbackOrder[tIndex] + ",";
            }
            if( tOrderText.Length > 0 )
            {
                tOrderText = tOrderText.Substring( 0, tOrderText.Length - 1 );
            }

            return "[AssetModeVO] - AssetMultiplier: " + AssetMultiplier + " PackageFallbackOrder: " + tOrderText;
        }
    }
}
