using Altetia.Command;
using Altetia.DeepLink;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;

namespace DRAVAVAN.Lotto.Command
{
	/// <summary>
	/// Determines whether the app was opened through a link carrying a user (gmt and email) or a
	/// promo key. The user becomes the pending login, marked as coming from the launch URL, and the
	/// promo key is queued for the promo check.
	/// </summary>
	public class HandleLaunchURLLoginCommand : AbstractCommand
	{
		public HandleLaunchURLLoginCommand() {}

		protected override void ExecuteActual()
		{
			// While offline this re-runs every 5 seconds without completing, like the other login
			// checks of the start-up.
			if (!InternetConnectionManager.Instance.IsConnectedToInternet)
			{
				InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
				return;
			}

			string launchURL = LaunchURLUtil.GetLaunchURL();
			if (!string.IsNullOrEmpty(launchURL))
			{
				string gmt;
				string email;
				PromoUtil.GetGMTandEmailFromPayload(launchURL, out gmt, out email);

				PromoUtil.AddPotentialPromoKeyViaURL(launchURL);
				AppContent.Instance.CheckIfShouldBypassFacebook(launchURL);
				AppContent.Instance.HandleGMTEmail(gmt, email, AutoLoginConstants.LAUNCH_URL);
			}

			CompleteCommand();
		}
	}
}
