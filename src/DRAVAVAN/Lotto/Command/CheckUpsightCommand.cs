/*
 * Fires one placement call and completes right away without waiting for it. It calls app_launch on
 * the first launch and clears the flag, so every later run calls main_menu_reload instead.
 */
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.Command;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckUpsightCommand : AbstractCommand
	{
		public CheckUpsightCommand() 
		{
			
		}
		
		protected override void ExecuteActual () 
		{
			Debug.Log("Check PlayHaven");
			
			if(AppContent.Instance.IsFirstLaunch)
			{
				AppContent.Instance.IsFirstLaunch = false;
				AppContent.Instance.PlacementManager.CallPlacement("app_launch", false);
			}else{
				AppContent.Instance.PlacementManager.CallPlacement("main_menu_reload", false);
			}
			
			CompleteCommand();
		}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
	}
}
