// Stand-in for the ad networks' own servers: the reward call they make to the game server when a
// player has watched an ad. Sent only when the setting LOTTO_AD_CALLBACK_URL names that call;
// unset, the ad networks pay nothing.
using System;
using System.Net;
using UnityEngine;

namespace AdNetworks
{
	internal static class AdRewardCallback
	{
		/// <summary>
		/// Tells the game server that _userID watched _placement of _network to its end.
		/// </summary>
		internal static void Send(string _network, string _userID, string _placement)
		{
			string url = Environment.GetEnvironmentVariable("LOTTO_AD_CALLBACK_URL");
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			Debug.Log("[" + _network + "] reward call for " + _userID + " on " + _placement);
			using (WebClient client = new WebClient())
			{
				client.DownloadString(url + "?network=" + Uri.EscapeDataString(_network) + "&user=" + Uri.EscapeDataString(_userID ?? string.Empty)
					+ "&placement=" + Uri.EscapeDataString(_placement));
			}
		}

		/// <summary>
		/// The setting LOTTO_AD_NO_FILL=1: no network has an ad to fill a request.
		/// </summary>
		internal static bool IsNoFill
		{
			get { return Environment.GetEnvironmentVariable("LOTTO_AD_NO_FILL") == "1"; }
		}
	}
}
