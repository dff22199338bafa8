/*
 * Second step of the low-chips sequence, telling the player that chips can be recharged for free.
 * On Next it opens OOCTutorial03 with no data. Neither this step nor OOCTutorial1 clears the
 * tutorial-present flag.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class OOCTutorial2Controller : BaseTutorialController
    {
        public OOCTutorial2Controller (object _data) : base("OOCTutorial02_KProc.prefab")
        {
            // The message flags are set in the constructor, before load, so PlayIn shows the
            // bubble and the Next button.
            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;
            m_Message = "Don't worry! You can recharge more chips for free!";
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        protected override void OnNextBtnPressed ()
        {
            // This step does not clear itself here; it only asks for the next low-chips step.
            AppContent.Instance.TutorialManager.ShowTutorial("OOCTutorial03", "OOCTutorial02", null);
        }

        protected override void DisposeSelf ()
        {
            base.DisposeSelf();
        }
    }
    public class OOCTutorial2Content : BaseTutorialContent{}
}
