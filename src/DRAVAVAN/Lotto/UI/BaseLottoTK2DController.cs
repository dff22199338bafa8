/*
 * Content controller for TK2D screens. Once its prefab loads, it anchors the content to the app's
 * TK2D screen camera. It also provides a weighted load-progress value.
 */
using Altetia.Content;
using Altetia.TK2D.Util;
using Altetia.AssetManagement;

namespace DRAVAVAN.Lotto.UI
{
    public class BaseLottoTK2DController : AbstractContentController
    {
        #region constructor

        public BaseLottoTK2DController(string contentGroupID, string contentPrefabID, params string[] contentRequiredLibraries)
            : base(contentGroupID, contentPrefabID, contentRequiredLibraries)
        { }

        #endregion

        #region abstract functions implementation

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();
            TK2DCameraUtil.AssignCameraAnchors(GetContent<BaseLottoTK2DContent>(), AppContent.Instance.Camera2DTK2D.ScreenCamera);
        }
        
        #endregion

        #region private functions
        
        protected float ReturnContentLoadProgress()
        {
            // Weights are 0.8 for download, 0.15 for memory load and 0.05 for prefab load, and
            // they sum to 1. For example, a finished download plus a half-done memory load gives
            // 0.8 + 0.075 = 0.875.
            return (m_LibraryDownloadToDiskProgress * 0.8f) + (m_LibraryLoadIntoMemoryProgress * 0.15f) + (m_ContentPrefabLoadProgress * 0.05f);
        }

        #endregion
    }
}
