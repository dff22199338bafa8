/*
 * Controls the UGUI disclaimer bar. After its prefab loads it sets the text, sizes the background
 * to fit and scales the visuals. PlayIn and PlayOut then slide the visuals between a resting
 * anchored position and one 100 units below it. PlayIn records both positions, so it has to run
 * before PlayOut for the exit target to be meaningful.
 */
using UnityEngine;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
    public class DisclaimerBarUGUIController : BaseLottoUGUIController
    {
        private DisclaimerBarUGUIContent m_Content = null;
        private Vector2 m_InitialAnchorPos = Vector2.zero;
        private Vector2 m_ExitAnchorPos = Vector2.zero;

        public DisclaimerBarUGUIController()
            : base("UGUI DISCLAIMER", "DisclaimerBarUGUI_KProc.prefab")
        {
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<DisclaimerBarUGUIContent>();
            m_Content.DisclaimerLbl.text = "Apple is not a sponsor nor is involved in any way with these contests or sweepstakes";

            // Forces the label to lay out now so renderedWidth reflects the new text; the
            // background is that width plus 30 units, so 600 becomes 630.
            m_Content.DisclaimerLbl.ForceMeshUpdate();
            m_Content.Background.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_Content.DisclaimerLbl.renderedWidth + 30.0f);
            m_Content.Visuals.localScale = Util.AspectRatioUtil.GetFullScale();
        }

        protected override void PlayIn()
        {
            m_InitialAnchorPos = m_Content.Visuals.anchoredPosition;
            m_ExitAnchorPos = m_Content.Visuals.anchoredPosition + new Vector2(0.0f, -100.0f);  //Shift downward, so offscreen
            m_Content.Visuals.anchoredPosition = m_ExitAnchorPos;

            m_Content.Visuals.DOKill();
            m_Content.Visuals.DOAnchorPos(m_InitialAnchorPos, 0.5f).SetEase(Ease.OutQuad).OnComplete(PlayInComplete);
        }

        protected override void PlayInComplete()
        {
            base.PlayInComplete();
        }

        protected override void PlayOut()
        {
            // With no content loaded there is nothing to animate, so completion is reported at
            // once and the base play-out flow still finishes.
            if(m_Content != null)
            {
                m_Content.Visuals.DOKill();
                m_Content.Visuals.DOAnchorPos(m_ExitAnchorPos, 0.5f).SetEase(Ease.OutQuad).OnComplete(PlayOutComplete);
            }
            else
            {
                PlayOutComplete();
            }
        }

        protected override void PlayOutComplete()
        {
            base.PlayOutComplete();
        }

        protected override void DisposeSelf()
        {
            m_Content = null;

            base.DisposeSelf();
        }
    }
}
