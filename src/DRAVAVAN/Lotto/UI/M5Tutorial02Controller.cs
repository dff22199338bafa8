/*
 * Shows the second five-match step, a curtain hint. On Next it saves the flags for both five-match
 * steps and closes itself. Its disposal clears the tutorial-present flag that M5Tutorial01 set.
 */
using Altetia.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class M5Tutorial02Controller : BaseTutorialController
    {
        public M5Tutorial02Controller (object _data) : base("M5Tutorial02_KProc.prefab")
        {
            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;
            m_Message = "Pull back the curtain to reveal what's inside!";
        }

        protected override void OnNextBtnPressed ()
        {
            // Both five-match flags are saved here, at the end of the pair, rather than when the
            // first step closes.
            AppContent.Instance.TutorialManager.SaveFlag("M5Tutorial01", true);
            AppContent.Instance.TutorialManager.SaveFlag("M5Tutorial02", true);

            ClearSelf();
        }

        protected override void DisposeSelf ()
        {
            AppContent.Instance.IsTutorialPresent = false;
            
            base.DisposeSelf();
        }
    }
    public class M5Tutorial02Content : BaseTutorialContent{}
}
