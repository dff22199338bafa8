/*
 * Ad context for the Fyber provider, adding a placement to the ad type and referer; the two
 * factory methods fill these fields.
 */
using UnityEngine;

namespace DRAVAVAN.Common.AdNetworks
{
    public class FyberAdNetworkContextVO : AdNetworkContextVO
    {
        /////////////////////////////////////////////////////////
        // Public Variables
        /////////////////////////////////////////////////////////	
        public string Placement;

        /////////////////////////////////////////////////////////
        // Static
        /////////////////////////////////////////////////////////	
        public static FyberAdNetworkContextVO Create(AdTypeEnum adType, string referer)
        {
            // This overload leaves Placement null; the Fyber provider picks which ad to check and
            // start by AdType alone.
            return new FyberAdNetworkContextVO()
            {
                AdType = adType,
                Referer = referer,
            };
        }

        public static FyberAdNetworkContextVO Create(string placement, AdTypeEnum adType, string referer)
        {
            return new FyberAdNetworkContextVO()
            {
                Placement = placement,
                AdType = adType,
                Referer = referer
            };
        }
    }
}
