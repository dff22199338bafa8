/*
 * Once the device is online, copies every key and value from AppData.Copy into the LocaleManager.
 * Each literal backslash-n pair in a value becomes a real newline, so a value written as Line1,
 * backslash, n, Line2 shows as two lines.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitCopyCommand : Altetia.Command.AbstractCommand
	{
		public InitCopyCommand() {}
			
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
			
			Altetia.Locale.LocaleManager localeMgr = AppContent.Instance.LocaleManager;
			foreach(var item in AppContent.Instance.AppData.Copy)
			{
				localeMgr.SetCopy(item.Key, item.Value.Replace("\\n", "\n"), null);
			}
			
			CompleteCommand();
		}
	}
}
