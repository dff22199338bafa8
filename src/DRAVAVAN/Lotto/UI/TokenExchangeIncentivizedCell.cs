/*
 * Incentive card offering the DRAVAVAN connection bonus. SetData shows the token icon, picks its
 * text from the user state and shows the configured bonus amount. Pressing go tracks the event and
 * starts the DRAVAVAN login flow.
 */
using Altetia.Core;
using Altetia.TK2D.Interaction;
using Altetia.TK2D.UIControl;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;

namespace DRAVAVAN.Lotto.UI
{
	public class TokenExchangeIncentivizedCell : IncentivizedCell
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

			ChipIcon.SetActive( false );
			TokenIcon.SetActive( true );

			// Facebook-linked users who are not fully registered get the complete-registration
			// text; every other user gets the connect text.
			if ( AppContent.Instance.UserData.UserType == UserType.USER_TYPE_FACEBOOK_LINKED &&
				!AppContent.Instance.UserData.IsFullRegistered )
			{
				TitleLbl.text = "Complete DRAVAVAN Registration";
				DescriptionLbl.text = "Complete your DRAVAVAN Registration to earn:";
			}
			else
			{
				TitleLbl.text = "Connect to DRAVAVAN!";
				DescriptionLbl.text = "Connect your account with DRAVAVAN to earn:";
			}

			// "N0" adds group separators and no decimals, so 25000 shows as 25,000 in an en-US
			// culture.
			AmountLbl.text = AppContent.Instance.AppData.Config.TokenExchangeConnectionBonus.ToString( "N0" );
			TypeIcon.SetSprite( "dravavanAccount" );
		}
		#endregion

		#region Handlers
		protected override void HandleGoBtnPressed( object sender, InteractionEventArgs e )
		{
			base.HandleGoBtnPressed( sender, e );

			AppContent.Instance.TrackingManager.TrackEvent( "FreeChips_DRAVAVANConnect", null, TrackingConstants.SDK_LOTTO_SET );
			LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN();
		}
		#endregion
	}
}
