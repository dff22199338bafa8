/*
 * Configuration for the Tapjoy provider: placement keys to create and request after connecting.
 */
using System.Collections.Generic;
using Altetia.Data;
using UnityEngine;

namespace DRAVAVAN.Common.AdNetworks
{
	public class TapjoyAdNetworkProviderVO : BaseAdNetworkProviderVO 
	{
		public List<string> Placements;
		
		public TapjoyAdNetworkProviderVO() : base()
		{
		}
	}
}
