/*
 * Opens the low-chips tutorial sequence. In its constructor it marks a tutorial as present and
 * tracks a start event; on Next it opens OOCTutorial02 with no data. Its own disposal leaves the
 * tutorial-present flag as it is.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class OOCTutorial1Controller : BaseTutorialController
    {
        public OOCTutorial1Controller (object _data) : base("OOCTutorial01_KProc.prefab")
        {
            // Runs in the constructor, before the prefab loads, so the flag is set as soon as this
            // step is created.
            AppContent.Instance.IsTutorialPresent = true;

            AppContent.Instance.TrackingManager.TrackEvent("Monetize_Tuto_start", null, Data.TrackingConstants.SDK_LOTTO_SET);

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;
            m_Message = "Uh Oh! Looks like you're running low on chips!";
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        protected override void OnNextBtnPressed ()
        {
            // The null data matches OOCTutorial02, whose constructor ignores _data.
            AppContent.Instance.TutorialManager.ShowTutorial("OOCTutorial02", "OOCTutorial01", null);
        }

        protected override void DisposeSelf ()
        {
            base.DisposeSelf();
        }
    }
    public class OOCTutorial1Content : BaseTutorialContent{}
}
