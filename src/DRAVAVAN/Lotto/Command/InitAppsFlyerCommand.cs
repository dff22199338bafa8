/*
 * Creates the AppsFlyer manager and stores it on AppContent. It then waits for the manager's
 * conversion-data check before registering it with the tracking manager and loading any conversion
 * data stored on the device. ExecuteActual only starts this chain, and CompleteCommand runs after
 * the nested LoadLocalAppsFlyerDataCommand finishes. AppContent.Instance.TrackingManager must
 * exist before this command runs.
 */
using DRAVAVAN.Common.SDK;
using DRAVAVAN.Lotto.Data;
using UnityEngine;
using System;

namespace DRAVAVAN.Lotto.Command
{
	public class InitAppsFlyerCommand : Altetia.Command.AbstractCommand
	{
		/// <summary>
		/// The nested loader exists only from the conversion-data event until its completion.
		/// DisposeSelf disposes it if this command is torn down in the middle of a load.
		/// </summary>
		LoadLocalAppsFlyerDataCommand m_LoadDataCommand = null;
		
		public InitAppsFlyerCommand()
		{}
		
		protected override void DisposeSelf()
		{
			if(m_LoadDataCommand != null)
			{
				m_LoadDataCommand.Dispose();
				m_LoadDataCommand = null;
			}
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			AppContent.Instance.TrackingManager.TrackEvent("APPS_FLYER_START", null, TrackingConstants.SDK_LOTTO_SET);
			
			var appsFlyerManager = AppContent.Instance.AppsFlyerManager = new AppsFlyerManager(AppContent.Instance.AppData.Api.IsAppsFlyerEnabled);
			// Subscribing before Init means the event is still caught if Init raises it
			// synchronously.
			appsFlyerManager.OnConversionDataChecked += HandleAppsFlyerOnConversionDataChecked;
			appsFlyerManager.Init(AppContent.Instance.AppData.Api.AppsFlyeriOSDevKey, AppContent.Instance.AppData.Api.AppleID, AppContent.Instance.AppData.Api.AppsFlyerAndroidDevKey, Application.bundleIdentifier);		
		}
		
		private void HandleAppsFlyerOnConversionDataChecked(object sender, EventArgs e)
		{
			var appsFlyerManager = AppContent.Instance.AppsFlyerManager;
			// Unsubscribing first keeps a repeated event from starting a second load.
			appsFlyerManager.OnConversionDataChecked -= HandleAppsFlyerOnConversionDataChecked;
			AppContent.Instance.TrackingManager.RegisterTrackableSDK("sdk_appsflyer", AppContent.Instance.AppsFlyerManager);
			
			m_LoadDataCommand = new LoadLocalAppsFlyerDataCommand();
			m_LoadDataCommand.OnComplete += HandleLoadLocalAppsFlyerDataCommandComplete;
			m_LoadDataCommand.Execute();
		}
		
		private void HandleLoadLocalAppsFlyerDataCommandComplete(object sender, EventArgs e)
		{
			if(m_LoadDataCommand != null)
			{
				m_LoadDataCommand.Dispose();
				m_LoadDataCommand = null;
			}
			CompleteCommand();
		}
	}
}
