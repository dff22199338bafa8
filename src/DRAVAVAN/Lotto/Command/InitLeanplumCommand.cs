/*
 * Fetches a device ID, then creates the Leanplum manager with one custom full-screen dialog
 * action. The command completes once Leanplum reports either success or failure. On success it
 * registers the manager with the tracking manager, logs an event and routes custom messages to
 * AppContent. On failure it completes without registering, so startup continues either way. The
 * device-ID lookup takes a callback, so ExecuteActual returns before anything is created.
 */
using DRAVAVAN.Common.SDK;
using DRAVAVAN.Lotto.Data;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
	public class InitLeanplumCommand : Altetia.Command.AbstractCommand
	{
		public InitLeanplumCommand() {}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			Altetia.Plugins.DeviceIDPlugin.GetDeviceID(HandleDeviceIDAcquired);
		}
		
		private void HandleDeviceIDAcquired(string _deviceID)
		{
			// If the plugin hands back the string DISABLED, Unity's
			// SystemInfo.deviceUniqueIdentifier is used instead.
			if(_deviceID == "DISABLED")
			{
				_deviceID = SystemInfo.deviceUniqueIdentifier;
			}
			
			
			LPDefineActionVO CtaImage_Pointer1 = DefineFullScreenLPDialog();
			List<LPDefineActionVO> theLPActions = new List<LPDefineActionVO>();
			theLPActions.Add(CtaImage_Pointer1);
	
			LeanplumManager leanplumMgr = AppContent.Instance.LeanplumManager = new LeanplumManager(AppContent.Instance.AppData.Api.IsLeanplumEnabled);
			// Both outcome handlers are attached before Init, so either one ends the command even
			// if Init raises it synchronously.
			leanplumMgr.OnInitFailed += HandleLeanplumInitFailed;
			leanplumMgr.OnInitSuccess += HandleLeanplumInitSuccess;
			leanplumMgr.Init(AppContent.Instance.BuildNumber, AppContent.Instance.AppData.Api.LeanplumAppID, AppContent.Instance.AppData.Api.LeanplumProdKey, _deviceID, AppContent.Instance.AppData.Api. LeanplumGcmSenderId, theLPActions);
		}
		
		private void HandleLeanplumInitSuccess(object sender, System.EventArgs e)
		{
			AppContent.Instance.TrackingManager.RegisterTrackableSDK("sdk_leanplum", AppContent.Instance.LeanplumManager);
			AppContent.Instance.TrackingManager.TrackEvent("Leanplum_FullyComplete", null, TrackingConstants.SDK_LOTTO_SET);
			// Custom messages are routed to AppContent only after a successful init. A failed init
			// leaves no message handler attached.
			AppContent.Instance.LeanplumManager.OnCustomMessageReceived += AppContent.Instance.HandleLeanplumCustomMessageReceived;
			CompleteCommand();
		}
		
		private void HandleLeanplumInitFailed(object sender, System.EventArgs e)
		{
			CompleteCommand();
		}
		
		/// <summary>
		/// The definition built here has one file argument and two string arguments, and each
		/// argument carries its default value.
		/// </summary>
		private LPDefineActionVO DefineFullScreenLPDialog()
		{
			//This should always match the template definitions on the leanplum dashboard.
			LPDefineActionVO lpM = new LPDefineActionVO();
			lpM.Name = "Fullscreen LP Dialog";
			lpM.Kind = LPActionKindEnum.ACTION;
			
			LPActionArgVO arg1 = new LPActionArgVO();
			arg1.Name = "CTA Image";
			arg1.Type = LPActionTypeEnum.FILE;
			arg1.DFile = "CTA Image File";
			lpM.Args.Add(arg1);
			
			arg1 = new LPActionArgVO();
			arg1.Name = "CTA Web Link";
			arg1.Type = LPActionTypeEnum.STRING;
			arg1.DString = "https://www.sweepstakes.example";
			lpM.Args.Add(arg1);
			
			arg1 = new LPActionArgVO();
			arg1.Name = "Tracking Tag";
			arg1.Type = LPActionTypeEnum.STRING;
			arg1.DString = "TEMP TAG";
			lpM.Args.Add(arg1);

			return lpM;
		}
	}
}
