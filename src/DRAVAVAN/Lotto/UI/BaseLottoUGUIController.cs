/*
 * Content controller for uGUI screens. Once its prefab loads, it points the content's Canvas at
 * the app's UI camera and places it by depth. It also provides a weighted load-progress value. The
 * content root must carry a Canvas.
 */
using UnityEngine;
using Altetia.Content;
using System;

namespace DRAVAVAN.Lotto.UI
{
    public class BaseLottoUGUIController : AbstractContentController
    {
        #region constructor

        public BaseLottoUGUIController(string contentGroupID, string contentPrefabID, params string[] contentRequiredLibraries)
            : base(contentGroupID, contentPrefabID, contentRequiredLibraries)
        { }
        
        #endregion

        #region abstract functions implementation

        public override void InitAfterPrefabLoadComplete()
        {
			BaseLottoUGUIContent content = GetContent<BaseLottoUGUIContent>();

            Canvas canvas = content.GetComponent<Canvas>();

            Camera cam = AppContent.Instance.Camera2DUGUI;
            canvas.worldCamera = cam;
            canvas.pixelPerfect = false;
            // The plane distance is the z gap between content and camera, and the sort order is
            // its negative. Content farther from the camera therefore sorts beneath nearer
            // content: a gap of 10 gives -10, and a gap of 2.5 truncates to -2.
            canvas.planeDistance = Math.Abs(content.transform.position.z - cam.transform.position.z);
            canvas.sortingOrder = (int)(-canvas.planeDistance);
        }
        
        #endregion

        #region private functions

        protected float ReturnContentLoadProgress()
        {
            // Uses the same 0.8, 0.15 and 0.05 weighting as the TK2D controller.
            return (m_LibraryDownloadToDiskProgress * 0.8f) + (m_LibraryLoadIntoMemoryProgress * 0.15f) + (m_ContentPrefabLoadProgress * 0.05f);
        }

        #endregion
    }
}
