/*
 * Gates startup on the installed build. It waits for a connection, then compares AppContent's
 * build number with the launch data's minimum and recommended versions. A build below the minimum
 * gets a dialog whose only button opens the store, so the command stays pending. A build below the
 * recommended version gets an extra NO THANKS button, which completes the command. Choosing to
 * update subscribes to the app-resume event; the resume handler unsubscribes and reruns the
 * comparison, so the dialog comes back until the build passes.
 */
using UnityEngine;
using System;
using Altetia.Command;
using Altetia.Core;
using Altetia.Plugins;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckBuildNumbersCommand : AbstractCommand
	{
		public CheckBuildNumbersCommand() 
		{
			
		}
		
		protected override void ExecuteActual()
		{
			// Reschedules itself every 5 seconds for as long as there is no connection, and
			// nothing is tracked until the device is online.
			if(!InternetConnectionManager.Instance.IsConnectedToInternet)
			{
				//no internet, try again in 5 seconds
				InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
				
				return;
			}
			
			AppContent.Instance.TrackingManager.TrackEvent("CheckBuildNumbers", null, TrackingConstants.SDK_LOTTO_SET);
			
			CheckBuildNumbers();
		}
		
		private void CheckBuildNumbers()
		{
			// Only a comparison result of -1 triggers a prompt. The minimum check runs first, so a
			// build below both versions gets the required dialog and never the optional one.
			if(BuildNumberPlugin.CompareBuildNumbers(AppContent.Instance.BuildNumber, AppContent.Instance.AppData.Launch.MinAppVersion) == -1)
			{
				AppContent.Instance.TrackingManager.TrackEvent("Update_Required", null, TrackingConstants.SDK_LOTTO_SET);
				AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create().AddHeader("Update Required!").AddMessage("Please tap below to download the new and improved version of DRAVAVAN Lotto!").AddButton("UPDATE", HandleOnUpgradeAppMin, false), null);
				return;
			}else if(BuildNumberPlugin.CompareBuildNumbers(AppContent.Instance.BuildNumber, AppContent.Instance.AppData.Launch.RecAppVersion) == -1)
			{
				AppContent.Instance.TrackingManager.TrackEvent("Update_Recommended", null, TrackingConstants.SDK_LOTTO_SET);
				AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create().AddHeader("New Update Available!").AddMessage("Please tap below to download the new and improved version of DRAVAVAN Lotto!").AddButton("UPDATE", HandleOnUpgradeAppRec, false).AddButton("NO THANKS", HandleOnSkipUpgradeAppRec, false), null);
				return;
			}
			
			CompleteCommand();
		}
		
		private void HandleOnSkipUpgradeAppRec ()
		{
			CompleteCommand();
		}
		
		private void HandleOnUpgradeAppRec ()
		{
			HandleOnUpgradeApp();
		}
				
		private void HandleOnUpgradeAppMin ()
		{
			HandleOnUpgradeApp();
		}
		
		private void HandleOnUpgradeApp ()
		{
			AppContent.Instance.TrackingManager.TrackEvent("Update_Chosen", null, TrackingConstants.SDK_LOTTO_SET);
			KApplication.OnAppResumed += HandleOnAppResumed;
			Application.OpenURL(AppContent.Instance.AppData.Config.AndroidGooglePlayStoreURL);
		}
		
		private void HandleOnAppResumed (object sender, EventArgs e)
		{
			KApplication.OnAppResumed -= HandleOnAppResumed;
			CheckBuildNumbers();
		}
		
		protected override void DisposeSelf()
		{	
			// Removes the resume handler in case the command is disposed while the store is still
			// open.
			KApplication.OnAppResumed -= HandleOnAppResumed;
			
			base.DisposeSelf();
		}
	}
}
