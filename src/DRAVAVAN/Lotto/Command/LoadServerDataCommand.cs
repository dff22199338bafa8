/*
 * Fetches server launch data for the current build number and then configures the asset manager
 * from it. The default bundle URL becomes the config's external host, plus the current asset
 * platform, plus a slash, and the launch's aggregate libraries are registered. While offline it
 * rechecks every 5 seconds. On failure it shows a fatal maintenance error and never completes.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Net;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
    public class LoadServerDataCommand : AbstractCommand
    {
        private LoadServerDataService m_LoadServerDataService;
        /// <summary>
        /// Optional callback that receives 1 once the data has been applied. This command sends no
        /// other values.
        /// </summary>
        private System.Action<float> m_ProgressCallback;

        // CONSTRUCTOR
		public LoadServerDataCommand(System.Action<float> _progressCallback) : base()
		{
            m_ProgressCallback = _progressCallback;
		}

        // DISPOSE
        protected override void DisposeSelf()
        {
            if (m_LoadServerDataService != null)
            {
                m_LoadServerDataService.Dispose();
                m_LoadServerDataService = null;
            }

            base.DisposeSelf();
        }

        // COMMAND
        protected override void ExecuteActual()
        {
            if (!InternetConnectionManager.Instance.IsConnectedToInternet)
            {
                InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
                return;
            }

            // Kept in a field so DisposeSelf can dispose the request if the command ends early.
            m_LoadServerDataService = new LoadServerDataService(AppContent.Instance.BuildNumber);
            m_LoadServerDataService.Call(HandleLoadServerDataServiceSuccess,
                                              HandleLoadServerDataServiceFailure,
                                              null,
                                              true);
        }

        // HANDLERS
        private void HandleLoadServerDataServiceSuccess(object sender, RESTServiceEventArgs e)
        {
            // Reads AppContent.Instance.AppData.Config and Launch, which must be populated when
            // this handler runs. For example, host H and platform P give the URL H + P + "/".
            AssetManager.Instance.SetDefaultLibraryAssetBundlesURL(AppContent.Instance.AppData.Config.ExternalBundleHostURL + AssetManager.Instance.CurrentAssetPlatform + "/");
            AssetManager.Instance.AddAggregateLibrariesVO(AppContent.Instance.AppData.Launch.AggregateLibrariesVO);

            if(m_ProgressCallback != null)
            {
                m_ProgressCallback(1);
            }
            CompleteCommand();
        }

        private void HandleLoadServerDataServiceFailure(object sender, RESTServiceEventArgs e)
        {
            // CompleteCommand is not called here, so anything waiting on this command stays
            // waiting behind the fatal error.
            AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create()
                                               .AddHeader("Sorry!", false)
                                                .AddMessage("We are currently performing server maintenance and will be back shortly.", false),
                                               e.Service.DebugLog,
                                               e.Service.CalledURL,
                                               "HandleLoadServerDataServiceFailure", true);
        }
    }
}
