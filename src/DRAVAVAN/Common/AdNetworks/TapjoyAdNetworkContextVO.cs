/*
 * Ad context for a Tapjoy provider, adding a placement to the ad type and referer. Unlike the
 * Fyber context, its single Create method always takes a placement and fills all three fields.
 */
using UnityEngine;

namespace DRAVAVAN.Common.AdNetworks
{
    public class TapjoyAdNetworkContextVO : AdNetworkContextVO
    {
        /////////////////////////////////////////////////////////
        // Public Variables
        /////////////////////////////////////////////////////////	
        public string Placement;

        /////////////////////////////////////////////////////////
        // Static
        /////////////////////////////////////////////////////////	
        public static TapjoyAdNetworkContextVO Create(string placement, AdTypeEnum adType, string referer)
        {
            return new TapjoyAdNetworkContextVO()
            {
                Placement = placement,
                AdType = adType,
                Referer = referer
            };
        }
    }
}
