/*
 * Shows a full-screen image dialog whose image path, web link and tracking tag are read from the
 * context of action LP_ACTION_NAME. The constructor reads those values and tracks an open event.
 * PreloadContentHook appends a file load for the image to the content's required-assets command,
 * and its completion handler decodes the bytes into m_Texture or sets m_ShouldClear. After the
 * prefab loads, the image is sized and the close button is placed on its corner. After play-in, a
 * failed load tracks an error and clears the dialog; otherwise both buttons are wired, and either
 * one tracks its event, removes the listeners and clears the dialog.
 */
namespace DRAVAVAN.Lotto.UI
{
    using Controls;
    using Data;
    using Altetia.AssetManagement;
    using Altetia.Command;
    using Altetia.UGUI.Controls;
    using System;
    using UnityEngine;

    public class FullscreenLPDialogController : BaseLottoUGUIController
    {
        public const string LP_ACTION_NAME = "Fullscreen LP Dialog";
		public const string ARG_IMAGE = "CTA Image";
		public const string ARG_WEB_LINK = "CTA Web Link";
		public const string ARG_TRACKING_TAG = "Tracking Tag";
        /// <summary>
        /// Placeholder in each tracking event name that is replaced by m_TrackingTag; with tag "X"
        /// the open event becomes LP_FULLSCREEN_DIALOG_OPEN_X.
        /// </summary>
        private const string TRACKING_REPLACE = "{TAG}";

        private FullscreenLPDialogContent m_Content;

        private string m_CTAImagePath;
        private string m_CTAWebLink;
        private string m_TrackingTag;

        /// <summary>
        /// Set when the image file fails to load or to decode; it skips the layout in
        /// InitAfterPrefabLoadComplete and makes InitAfterPlayInComplete close the dialog instead
        /// of wiring the buttons.
        /// </summary>
        private bool m_ShouldClear;

        private LoadFilesFromDiskCommand m_CTALoadFileCommand;

        private Texture2D m_Texture;

        public FullscreenLPDialogController()
            : base("UGUI LEANPLUM DIALOG", "FullscreenLPDialog_KProc.prefab", new string[] { "LibraryGenericErrorAssets" })
        {
            this.m_CTAImagePath = AppContent.Instance.LeanplumManager.GetContextFile(LP_ACTION_NAME, ARG_IMAGE);
            this.m_CTAWebLink = AppContent.Instance.LeanplumManager.GetContextString(LP_ACTION_NAME, ARG_WEB_LINK);
            this.m_TrackingTag = AppContent.Instance.LeanplumManager.GetContextString(LP_ACTION_NAME, ARG_TRACKING_TAG);

            AppContent.Instance.TrackingManager.TrackEvent("LP_FULLSCREEN_DIALOG_OPEN_{TAG}".Replace(TRACKING_REPLACE, this.m_TrackingTag), null, TrackingConstants.SDK_LOTTO_SET);
        }

        protected override void DisposeSelf()
        {
            this.RemoveListeners();

            if (AppContent.Instance.LeanplumManager != null)
            {
                // Releases the context read in the constructor; the null check lets disposal
                // continue when the manager is already gone.
                AppContent.Instance.LeanplumManager.ReleaseContext(FullscreenLPDialogController.LP_ACTION_NAME);
            }

            this.m_Texture = null;

            base.DisposeSelf();
        }

        protected override void PreloadContentHook(SequentialCommand _contentRequiredAssetsCommand, LibraryHandle _libraryHandle)
        {
            // The command is built from m_CTAImagePath, and the completion handler uses the same
            // path to fetch the bytes back out of it.
            this.m_CTALoadFileCommand = new LoadFilesFromDiskCommand(this.m_CTAImagePath);
            _contentRequiredAssetsCommand.AppendCommand(this.m_CTALoadFileCommand);

            this.m_CTALoadFileCommand.OnComplete += this.HandleCTALoadFileCommandComplete;
        }

        private void HandleCTALoadFileCommandComplete(object sender, EventArgs e)
        {
            // Unsubscribing first means the handler runs at most once for this command.
            this.m_CTALoadFileCommand.OnComplete -= this.HandleCTALoadFileCommandComplete;

            // The 2x2 size is only a starting value; Texture2D.LoadImage replaces the size and
            // pixels with those of the decoded PNG or JPG data and returns false when decoding
            // fails.
            this.m_Texture = new Texture2D(2, 2);

            if (this.m_CTALoadFileCommand.WasSuccessful)
            {
                byte[] data = this.m_CTALoadFileCommand.GetFileData(this.m_CTAImagePath);
                if (!this.m_Texture.LoadImage(data))
                {
                    this.m_ShouldClear = true;
                }
            }
            else
            {
                this.m_ShouldClear = true;
            }
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            this.m_Content = this.GetContent<FullscreenLPDialogContent>();

            // On a failed image the content is left untouched here; InitAfterPlayInComplete deals
            // with the failure.
            if (!this.m_ShouldClear)
            {
                this.m_Content.CTAImage.texture = this.m_Texture;
                this.m_Content.CTAImage.SetNativeSize();

                Vector2 panelSize = this.m_Content.GetComponent<RectTransform>().sizeDelta;

                float w = this.m_Texture.width;
                float h = this.m_Texture.height;

                // Scales the image so its longer side matches the panel on that axis, and a square
                // image fits by height. Example: a 2000x1000 texture in a 1920x1080 panel gives
                // ratio 0.96 and size 1920x960.
                float ratio;

                if (w > h)
                {
                    ratio = panelSize.x / w;
                }
                else
                {
                    ratio = panelSize.y / h;
                }

                Vector2 pos = this.m_Content.CTAImage.rectTransform.anchoredPosition;

                Vector2 size = new Vector2(w * ratio, h * ratio);

                // Caps the width at 1440 and then the height at 800, keeping the aspect ratio; the
                // 1920x960 example becomes 1440x720, which passes the height cap unchanged.
                if (size.x > 1440)
                {
                    ratio = 1440 / size.x;

                    size.x *= ratio;
                    size.y *= ratio;
                }

                if (size.y > 800)
                {
                    ratio = 800 / size.y;

                    size.x *= ratio;
                    size.y *= ratio;
                }

                this.m_Content.CTAImage.rectTransform.sizeDelta = size;

                // Offsets the button from the image's anchored position by half the image size
                // minus half its own size, which puts it inside the image's upper-right corner
                // when both share an anchor and have centered pivots.
                RectTransform theRT = this.m_Content.CloseBtn.GetComponent<RectTransform>();
                theRT.anchoredPosition = new Vector2(pos.x + (size.x * 0.5f) - (theRT.sizeDelta.x * 0.5f),
                    pos.y + (size.y * 0.5f) - (theRT.sizeDelta.y * 0.5f));
            }
        }

        protected override void PlayIn()
        {
            // Play-in finishes at once, with no animation.
            this.PlayInComplete();
        }

        protected override void InitAfterPlayInComplete()
        {
            base.InitAfterPlayInComplete();

            if (this.m_ShouldClear)
            {
                // The error event is tracked here, after play-in, rather than in the load handler.
                AppContent.Instance.TrackingManager.TrackEvent("LP_FULLSCREEN_DIALOG_ERROR_{TAG}".Replace(TRACKING_REPLACE, this.m_TrackingTag), null, TrackingConstants.SDK_LOTTO_SET);
                this.ClearSelf();
                return;
            }

            // The buttons become clickable only after play-in and only when the image loaded.
            this.AddListeners();
        }

        private void HandleCloseBtnOnClick(object _sender, UGUIInteractionEventArgs _args)
        {
            AppContent.Instance.TrackingManager.TrackEvent("LP_FULLSCREEN_DIALOG_CLOSE_{TAG}".Replace(TRACKING_REPLACE, this.m_TrackingTag), null, TrackingConstants.SDK_LOTTO_SET);

            // Removing the listeners before ClearSelf stops a second click during teardown from
            // running a handler again.
            this.RemoveListeners();
            this.ClearSelf();
        }

        private void HandleCTABtnOnClick(object _sender, UGUIInteractionEventArgs _args)
        {
            AppContent.Instance.TrackingManager.TrackEvent("LP_FULLSCREEN_DIALOG_CTA_{TAG}".Replace(TRACKING_REPLACE, this.m_TrackingTag), null, TrackingConstants.SDK_LOTTO_SET);

            // The web view is opened with m_CTAWebLink before the dialog clears itself.
            AppContent.Instance.ShowPrime31Webview(this.m_CTAWebLink, true);

            this.RemoveListeners();
            this.ClearSelf();
        }

        private void AddListeners()
        {
            this.m_Content.CloseBtn.OnClick += this.HandleCloseBtnOnClick;
            this.m_Content.CTABtn.OnClick += this.HandleCTABtnOnClick;
        }

        private void RemoveListeners()
        {
            this.m_Content.CloseBtn.OnClick -= this.HandleCloseBtnOnClick;
            this.m_Content.CTABtn.OnClick -= this.HandleCTABtnOnClick;
        }

        protected override void PlayOut()
        {
            // Play-out finishes at once, with no animation.
            this.PlayOutComplete();
        }
    }
}
