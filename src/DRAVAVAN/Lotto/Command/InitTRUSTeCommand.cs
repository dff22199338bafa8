/*
 * Once online, creates the TRUSTe SDK wrapper with its enabled flag and initializes it from the
 * production settings in AppData.Api. It then completes synchronously.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitTRUSTeCommand : Altetia.Command.AbstractCommand
	{
		public InitTRUSTeCommand() {}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			if(DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.IsConnectedToInternet == false)
			{	
				DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
				return;
			}
			
			AppContent.Instance.TRUSTeSDK = new DRAVAVAN.Common.TRUSTe.TRUSTeSDK(AppContent.Instance.AppData.Api.IsTRUSTeEnabled);
			
			string accessToken = AppContent.Instance.AppData.Api.TRUSTeAccessTokenProd;
			string refreshToken = AppContent.Instance.AppData.Api.TRUSTeRefreshTokenProd;
			string appId = AppContent.Instance.AppData.Api.TRUSTeAppIdProd;
			// The environment kind is fixed to PROD, and only the Prod-suffixed settings are read.
			string tmpKind = "PROD";
			
			string clientId = AppContent.Instance.AppData.Api.TRUSTeSignedClientIdProd;
			bool hasClientPrefUrl = AppContent.Instance.AppData.Api.TRUSTeHasClientPrefUrlProd;
			string countryCode = null;
			// InitSDK takes the app ID before the refresh token, and the country code is passed as
			// null. This argument order differs from the order in which the values are read above.
			AppContent.Instance.TRUSTeSDK.InitSDK(accessToken, appId, refreshToken, countryCode, tmpKind, clientId, hasClientPrefUrl);
			
			CompleteCommand();
		}
	}
}
