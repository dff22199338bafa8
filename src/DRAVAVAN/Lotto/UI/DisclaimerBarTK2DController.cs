/*
 * Controls the TK2D disclaimer bar. After its prefab loads it fills in the disclaimer text, then
 * uses DOTween to slide the visuals up into place on PlayIn and back down on PlayOut. PlayIn must
 * run before PlayOut, because PlayIn records both the resting and the exit positions.
 */
using UnityEngine;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
    public class DisclaimerBarTK2DController : BaseLottoTK2DController
    {
        private DisclaimerBarTK2DContent m_Content = null;
        private Vector2 m_InitialAnchorPos = Vector2.zero;
        private Vector2 m_ExitAnchorPos = Vector2.zero;

        public DisclaimerBarTK2DController()
            : base("TK2D DISCLAIMER", "DisclaimerBarTK2D_KProc.prefab", new string[] { "LibraryCommonAssets" })
        {
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<DisclaimerBarTK2DContent>();
            m_Content.DisclaimerLbl.text = "Apple is not a sponsor nor is involved in any way with these contests or sweepstakes";
        }

        protected override void PlayIn()
        {
            m_InitialAnchorPos = m_Content.transform.position;
            m_ExitAnchorPos = m_InitialAnchorPos;
            // The exit point is 2 world units below the resting point; for a rest at y 1.5, the
            // bar starts at y -0.5.
            m_ExitAnchorPos.y -= 2.0f;
            m_Content.transform.position = m_ExitAnchorPos;

            // Kills any running tween on the visuals so a play-out still in progress cannot finish
            // after this play-in starts.
            m_Content.Visuals.DOKill();
            m_Content.Visuals.DOMove(m_InitialAnchorPos, 0.5f).SetEase(Ease.OutQuad).OnComplete(PlayInComplete);
        }

        protected override void PlayInComplete()
        {
            base.PlayInComplete();
        }

        protected override void PlayOut()
        {
            m_Content.Visuals.DOKill();
            m_Content.Visuals.DOMove(m_ExitAnchorPos, 0.5f).SetEase(Ease.OutQuad).OnComplete(PlayOutComplete);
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
