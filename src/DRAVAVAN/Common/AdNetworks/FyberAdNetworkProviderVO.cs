/*
 * Fyber settings: the app ID and security token are passed, with the inherited user ID, to
 * Fyber.With when the SDK starts.
 */
using UnityEngine;

namespace DRAVAVAN.Common.AdNetworks
{
    public class FyberAdNetworkProviderVO : BaseAdNetworkProviderVO
    {
        /////////////////////////////////////////////////////////
        // Public Variables
        /////////////////////////////////////////////////////////	
        public string AppID;
        public string SecurityToken;
    }
}
