/*
 * Describes which kind of ad to show and the referer that asked for it, and is handed to
 * providers.
 */
using Altetia.Data;
using UnityEngine;

// BASE

namespace DRAVAVAN.Common.AdNetworks
{
    public class AdNetworkContextVO : KAbstractDataVO
    {
        /////////////////////////////////////////////////////////
        // Public Variables
        /////////////////////////////////////////////////////////	
        public AdTypeEnum AdType;
        public string Referer;
    }
}
