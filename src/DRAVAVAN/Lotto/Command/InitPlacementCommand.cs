/*
 * Waits for an internet connection, then creates the PlacementManager, stores it on AppContent and
 * calls its Init. The command completes right after Init returns.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitPlacementCommand : Altetia.Command.AbstractCommand
	{
		public InitPlacementCommand() {}
		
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
			
			AppContent.Instance.PlacementManager = new DRAVAVAN.Lotto.SDK.PlacementManager();
			AppContent.Instance.PlacementManager.Init();
			
			CompleteCommand();
		}
	}
}
