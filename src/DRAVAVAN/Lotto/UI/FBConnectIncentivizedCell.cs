/*
 * A free-chips cell offering a Facebook connect bonus: SetData fills the base cell's labels, shows
 * the chip icon and the configured bonus, and pressing Go logs a tracking event and starts the
 * Facebook connect flow after login.
 */
using Altetia.TK2D.Interaction;
using DRAVAVAN.Common.AdNetworks;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;

namespace DRAVAVAN.Lotto.UI
{
	public class FBConnectIncentivizedCell : IncentivizedCell
	{
		public override void Awake()
		{
			base.Awake();
		}

		public override void SetData(IncentivePackVO _incentivePack)
		{
			base.SetData(_incentivePack);

			ChipIcon.SetActive(true);
			TokenIcon.SetActive(false);

			TitleLbl.text = "Connect to Facebook!";
			DescriptionLbl.text = "Connect your account with Facebook to earn:";
			TypeIcon.SetSprite("facebookConnect");
			// N0 adds group separators and drops decimals, e.g. 5000 shows as 5,000 under an
			// English culture.
			AmountLbl.text = AppContent.Instance.AppData.Config.FacebookConnectionBonus.ToString("N0");
		}

		protected override void HandleGoBtnPressed(object sender, InteractionEventArgs e)
		{
			base.HandleGoBtnPressed(sender, e);

			AppContent.Instance.TrackingManager.TrackEvent("FreeChips_FBConnect", null,
														   TrackingConstants.SDK_LOTTO_SET);

			LottoBlastUserLoginUtil.AfterLoginConnectToFacebook();
		}

		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
	}
}
