/*
 * Winner cell that downloads a photo from a URL and shows it on a renderer; if the download fails
 * it raises an app-wide fatal error instead.
 */
using UnityEngine;
using Altetia.Core;
using TMPro;
using Altetia.Net;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
namespace DRAVAVAN.Lotto.UI
{
	public class FeatureCell : WinnerCell
	{
		[SerializeField]
		private Renderer photoRenderer;

        public void LoadFeaturedWinnerImg(string url)
        {
            var service = new DownloadTextureService(url);

            service.Call(HandleFeaturedWinnerImageDataServiceSuccess, HandleetFeaturedWinnerImageDataServiceFailure, null, true);
        }
        private void HandleFeaturedWinnerImageDataServiceSuccess(object sender, RESTServiceEventArgs e)
        {
            DownloadTextureService service = e.CastService<DownloadTextureService>();
			// Reading material gives this renderer its own material instance, so setting
			// mainTexture changes only this cell's photo.
			photoRenderer.GetComponent<Renderer>().material.mainTexture = service.Texture;
			// Shown only after the texture is in place.
			photoRenderer.gameObject.SetActive(true);
        }

        private void HandleetFeaturedWinnerImageDataServiceFailure(object sender, RESTServiceEventArgs e)
        {
            AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create().AddHeader("ERROR").AddMessage("Unable to sync with server."),
                e.Service.DebugLog, e.Service.CalledURL, "HandleetFeaturedWinnerImageDataServiceFailure");
        }
	}
}
