/*
 * Waits until the device is online, then starts FacebookManager initialization. It completes only
 * when OnInitSuccess fires, and it reports full progress through the optional callback just before
 * completing.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitFacebookCommand : Altetia.Command.AbstractCommand
	{
		/// <summary>
		/// This callback may be null, and it is called only once, with 1f, on success.
		/// </summary>
		System.Action<float> m_ProgressCallback;
		
		public InitFacebookCommand(System.Action<float> _progressCallback)
		{
			m_ProgressCallback = _progressCallback;
		}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			// While offline, this asks UpdateHandle to run ExecuteActual again in five seconds and
			// returns without completing, so the command stays pending until a connection is seen.
			if(DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.IsConnectedToInternet == false)
			{	
				DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
				return;
			}

			Initialize();
		}
		
		private void Initialize()
		{
			DRAVAVAN.Lotto.Facebook.FacebookManager.Instance.OnInitSuccess += HandleFacebookInitSuccess;
			DRAVAVAN.Lotto.Facebook.FacebookManager.Instance.Init();
		}
		
		private void HandleFacebookInitSuccess(object sender, DRAVAVAN.Lotto.Facebook.FacebookEventArgs e)
		{
			// Unsubscribing first keeps a later OnInitSuccess from the shared FacebookManager from
			// re-entering this handler and completing the command twice.
			DRAVAVAN.Lotto.Facebook.FacebookManager.Instance.OnInitSuccess -= HandleFacebookInitSuccess;

			AppContent.Instance.TrackingManager.TrackEvent("FACEBOOK_INIT", null, DRAVAVAN.Lotto.Data.TrackingConstants.SDK_LOTTO_SET);
			
			if(m_ProgressCallback != null)
			{
				m_ProgressCallback(1f);
			}
			
			CompleteCommand();
		}
	}
}
