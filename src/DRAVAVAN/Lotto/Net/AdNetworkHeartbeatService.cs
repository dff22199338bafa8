/*
 * Calls the ad-network heartbeat endpoint and keeps the per-network ad transaction lists from the
 * reply. During response validation, if the GrowMobile flags allow it, each transaction is also
 * reported to the GrowMobile SDK as an ad view labelled with its network and chip amount.
 */
namespace DRAVAVAN.Lotto.Net
{
	/// <summary>
	/// Ad network heartbeat service.
	/// </summary>
	public class AdNetworkHeartbeatService : BaseLottoService
	{
		public System.Collections.Generic.List<DRAVAVAN.Lotto.Data.AdTransactionVO> TapjoyTransactions;
		public System.Collections.Generic.List<DRAVAVAN.Lotto.Data.AdTransactionVO> AdColonyTransactions;
		public System.Collections.Generic.List<DRAVAVAN.Lotto.Data.AdTransactionVO> VungleTransactions;
		public System.Collections.Generic.List<DRAVAVAN.Lotto.Data.AdTransactionVO> AppLovinTransactions;
		public System.Collections.Generic.List<DRAVAVAN.Lotto.Data.AdTransactionVO> FyberTransactions;
		/// <summary>
		/// Initializes a new instance of the <see cref="DRAVAVAN.Lotto.Net.AdNetworkHeartbeatService"/> class.
		/// </summary>
		/// <param name="_email">Email.</param>
		/// <param name="_uuid">UUID.</param>
		public AdNetworkHeartbeatService(string _uuid, string _email) : base(_uuid, _email)
		{
			// The endpoint is built from the current environment base URL; the base class adds the
			// request id, user id and optional verifier.
			this.URL = AppContent.Instance.Environment + "adnetwork/heartbeat";
		}
		/// <summary>
		/// Validates the Response Data. Must be OVERRIDDEN
		/// </summary>
		/// <returns><c>true</c>, if response data was validated, <c>false</c> otherwise.</returns>
		/// <param name="_data">Data.</param>
		protected override bool ValidateResponseData(Altetia.Net.RESTResponseData _data)
		{
			DRAVAVAN.Lotto.Data.AdNetworkHeartBeatSRVO vo = new DRAVAVAN.Lotto.Data.AdNetworkHeartBeatSRVO();
			// DeserializeVO also returns true for a reply that lists server errors, so the lists
			// may then be null and the reporting below simply skips them.
			if (this.DeserializeVO(vo, _data, false, true))
			{
				this.TapjoyTransactions = vo.TapjoyTransactions;
				this.AdColonyTransactions = vo.AdColonyTransactions;
				this.VungleTransactions = vo.VungleTransactions;
				this.AppLovinTransactions = vo.AppLovinTransactions;
				this.FyberTransactions = vo.FyberTransactions;
				// Reporting needs both the Android tracking switch and the GrowMobile enable flag.
				// If either is false, nothing is sent.
				bool cacheCheck = true;
				if(AppContent.Instance.AppData.Api.ShouldTrackGrowMobileAndroid == false)
				{
					cacheCheck = false;
				}
				if(AppContent.Instance.AppData.Api.IsGrowMobileEnabled && cacheCheck)
				{
					int i = 0;
					int count = 0;
					if(this.TapjoyTransactions != null)
					{
						count = this.TapjoyTransactions.Count;
						for(i = 0; i < count; i++)
						{
							// Each transaction is reported separately; for example, a Tapjoy
							// transaction of 50 chips is reported as "Tapjoy_50". Validation runs
							// again for every response, so each heartbeat reply reports its own
							// transactions.
							GrowMobileSDK.reportAdView("Tapjoy_" + this.TapjoyTransactions[i].Chips);
						}
					}
					if(this.AdColonyTransactions != null)
					{
						count = this.AdColonyTransactions.Count;
						for(i = 0; i < count; i++)
						{
							GrowMobileSDK.reportAdView("AdColony_" + this.AdColonyTransactions[i].Chips);
						}
					}
					if(this.VungleTransactions != null)
					{
						count = this.VungleTransactions.Count;
						for(i = 0; i < count; i++)
						{
							GrowMobileSDK.reportAdView("Vungle_" + this.VungleTransactions[i].Chips);
						}
					}
					if(this.AppLovinTransactions != null)
					{
						count = this.AppLovinTransactions.Count;
						for(i = 0; i < count; i++)
						{
							GrowMobileSDK.reportAdView("AppLovin_" + this.AppLovinTransactions[i].Chips);
						}
					}
					if(this.FyberTransactions != null)
					{
						count = this.FyberTransactions.Count;
						for(i = 0; i < count; i++)
						{
							GrowMobileSDK.reportAdView("Fyber_" + this.FyberTransactions[i].Chips);
						}
					}
				}
				return true;
			}
			return false;
		}
	}
}
