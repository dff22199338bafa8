/*
 * Downloads six fixed asset libraries to disk in parallel through one LibraryHandle and finishes
 * the command once that download completes. While offline, it retries itself every 5 seconds. An
 * optional callback receives the handle's download progress on each progress event. Loading_Start
 * and Loading_Complete tracking events surround the download, and the handle is released both on
 * completion and when the command is disposed.
 */
using Altetia.AssetManagement;
using Altetia.Util;
using DRAVAVAN.Common;
using DRAVAVAN.Lotto.Data;
using System;
using UnityEngine;
using Altetia.Command;
using DRAVAVAN.Lotto.Net;

namespace DRAVAVAN.Lotto.Command
{
    public class DownloadInitialBundlesCommand : AbstractCommand
    {
        /// <summary>
        /// Created in ExecuteActual and released in DisposeHandle, which runs from the completion
        /// handler and from DisposeSelf.
        /// </summary>
        private LibraryHandle m_LibraryHandle;

        /// <summary>
        /// May be null, in which case progress events are ignored.
        /// </summary>
        private Action<float> m_ProgressCallback;

        public DownloadInitialBundlesCommand(Action<float> _progressCallback)
            : base()
        {
            m_ProgressCallback = _progressCallback;
        }

        protected override void DisposeSelf()
        {
            DisposeHandle();

            base.DisposeSelf();
        }

        /// <summary>
        /// Called from both the completion handler and DisposeSelf. The field is not cleared here,
        /// so the same handle reaches SafeDispose on both paths.
        /// </summary>
        private void DisposeHandle()
        {
            Janitor.SafeDispose(m_LibraryHandle);
        }


        protected override void ExecuteActual()
        {
            if (!InternetConnectionManager.Instance.IsConnectedToInternet)
            {
                InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5f, ExecuteActual);
                return;
            }

            AppContent.Instance.TrackingManager.TrackEvent("Loading_Start", null, TrackingConstants.SDK_LOTTO_SET);

            m_LibraryHandle =
                    LibraryHandle.Create
                    (
                        "Initial Bundles Load",
                        "LibraryAudioExternalCommon",
                        "LibraryL22UserLoginAssets",
                        "LibraryL22ViewAppMenuAssets",
                        "LibraryViewMainMenuAssets",
                        "LibraryL22DailyTokenBonusAssets",
                        "LibraryRewardErrorAssets"
                    );
            // Both handlers are attached before DownloadToDisk is called, so events raised once
            // the download starts reach this command.
            m_LibraryHandle.OnDownloadToDiskProgress += HandleInitialBundlesDownloadProgress;
            m_LibraryHandle.OnDownloadToDiskComplete += HandleInitialBundlesDownloadComplete;

            m_LibraryHandle.DownloadToDisk(LibraryDownloadStrategyEnum.IN_PARALLEL);
        }

        private void HandleInitialBundlesDownloadComplete(object sender, EventArgs e)
        {
            AppContent.Instance.TrackingManager.TrackEvent("Loading_Complete", null, TrackingConstants.SDK_LOTTO_SET);

            // The handle is freed before CompleteCommand signals that the command has finished.
            DisposeHandle();

            CompleteCommand();
        }

        private void HandleInitialBundlesDownloadProgress(object sender, EventArgs e)
        {
            if (m_ProgressCallback != null)
            {
                // Reads ProgressDownloadToDisk from the handle at the moment the event is raised,
                // rather than from the event arguments.
                m_ProgressCallback(m_LibraryHandle.ProgressDownloadToDisk);
            }
        }
    }
}
