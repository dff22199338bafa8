/*
 * Incentive card for an offer-wall entry. SetData fills fixed chip text and a chip icon. Pressing
 * go logs and tracks the press, then asks the ad network manager to show a one-entry list built
 * from the "tapjoy" fallback with the "referer_offer_wall" argument.
 */
using System;
using System.Collections.Generic;
using Altetia.TK2D.Interaction;
using Altetia.TK2D.UIControl;
using DRAVAVAN.Common.AdNetworks;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class TapjoyIncentivizedCell : IncentivizedCell
	{
		#region MonoBehaviour
		public override void Awake()
		{
			base.Awake();
		}
		#endregion

		#region Public Methods
		public override void SetData( IncentivePackVO _incentivePack )
		{
			base.SetData( _incentivePack );

			ChipIcon.SetActive( true );
			TokenIcon.SetActive( false );
			TitleLbl.text = "Earn LOTS of Chips!";
			DescriptionLbl.text = "Complete a quick action to earn lots of chips.";
			TypeIcon.SetSprite( "manyChips" );
			AmountLbl.text = "Lots!";
		}
		#endregion

		#region Handlers
		protected override void HandleGoBtnPressed( object sender, InteractionEventArgs e )
		{
			base.HandleGoBtnPressed( sender, e );

			UnityEngine.Debug.Log("GO BUTTON PRESSED FOR INCENT");
			AppContent.Instance.TrackingManager.TrackEvent( "FreeChips_TJ", null, TrackingConstants.SDK_LOTTO_SET );
			// Only one network is tried. Success has no handler, and failure goes to the app-wide
			// failure handler.
			List<AdNetworkVO> adNetworks = new List<AdNetworkVO>();
			adNetworks.Add( AdNetworkConstants.CreateFallback( "tapjoy", "referer_offer_wall" ) );
			EventHandler adNetworkSuccessHandler = null;
			EventHandler adNetWorkFailureHandler = AppContent.Instance.HandleAdNetworkGlobalFailure;

			AppContent.Instance.AdNetworkManager.ShowAd (adNetworks, adNetworkSuccessHandler, adNetWorkFailureHandler);
		}

		#endregion
	}
}
