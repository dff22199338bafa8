/*
 * Downloads a texture from the given URL and assigns it to the SegmentationModalController passed
 * in. Success and failure both complete the command. On failure, the controller's texture is left
 * unchanged.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Net;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Command
{
    public class LoadSegmentationImageCommand : AbstractCommand
    {
        private string m_Url;
        /// <summary>
        /// Released in DisposeSelf so the command does not keep the controller reachable.
        /// </summary>
        private SegmentationModalController m_Controller;

        // CONSTRUCTOR
        public LoadSegmentationImageCommand(string _url, SegmentationModalController _controller) : base()
        {
            m_Url = _url;
            m_Controller = _controller;
        }

        // COMMAND
        protected override void ExecuteActual()
        {
            DownloadTextureService downloadTextureService = new DownloadTextureService(m_Url);
            downloadTextureService.Call(HandleSegmentationImageDataServiceSuccess,
                                        HandleSegmentationImageDataServiceFailure,
                                        null,
                                        true);
        }

        // HANDLERS
        private void HandleSegmentationImageDataServiceSuccess(object sender, RESTServiceEventArgs e)
        {
            // If the command was disposed while the download was in flight, the texture is dropped
            // and CompleteCommand is not reached.
            if (IsDisposed)
            {
                Dispose();
                return;
            }

            DownloadTextureService downloadTextureService = e.CastService<DownloadTextureService>();
            m_Controller.SegmentationTexture = downloadTextureService.Texture;

            CompleteCommand();
        }

        private void HandleSegmentationImageDataServiceFailure(object sender, RESTServiceEventArgs e)
        {
            // A failed download is not reported, so the caller sees an ordinary completion.
            CompleteCommand();
        }

        // DISPOSE
        protected override void DisposeSelf()
        {
            m_Controller = null;
            base.DisposeSelf();
        }
    }
}
