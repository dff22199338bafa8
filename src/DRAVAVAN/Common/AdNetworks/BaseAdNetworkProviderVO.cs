/*
 * Settings shared by every provider: the user identifier, whether the provider starts enabled, and
 * callbacks run with the active context just before a provider reports success or failure.
 */
using System;
using Altetia.Data;
using UnityEngine;

// BASE

namespace DRAVAVAN.Common.AdNetworks
{
    public class BaseAdNetworkProviderVO : KAbstractDataVO
    {
        /////////////////////////////////////////////////////////
        // Public Variables
        /////////////////////////////////////////////////////////	
        public string UserID;
        public bool IsEnabled;
        public Action<AdNetworkContextVO> CallbackPreOnSuccess;
        public Action<AdNetworkContextVO> CallbackPreOnFailure;
    }
}
