/*
 * Builds the intro tween for a scratch card. The scratch area and the four buttons are zeroed in
 * scale and then grow back to full size with an overshoot. StartIntro returns the sequence for the
 * caller to chain.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using DG.Tweening;
    using UnityEngine;

    /// <summary>
    /// Brings a scratch card on screen: the card grows in, then its buttons pop in one after the
    /// other.
    /// </summary>
    public class ViewScratchCardTransitionManager
    {
        private const float BUTTON_STAGGER = 0.1f;

        private readonly ViewScratchCardContent m_Content;

        public ViewScratchCardTransitionManager(ViewScratchCardContent _content)
        {
            m_Content = _content;
        }

        public Sequence StartIntro()
        {
            RectTransform scratchArea = m_Content.ScratchArea.rectTransform;
            Transform[] buttons = new Transform[]
            {
                m_Content.RevealAllBtn.transform,
                m_Content.HelpBtn.transform,
                m_Content.RulesBtn.transform,
                m_Content.FactsBtn.transform
            };

            scratchArea.localScale = Vector3.zero;
            Sequence intro = DOTween.Sequence();
            intro.Insert(0f, scratchArea.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].localScale = Vector3.zero;
                // The buttons start at 0.3, 0.4, 0.5 and 0.6 s and each runs for 0.3 s. The intro
                // therefore ends at 0.9 s, while the area finishes at 0.5 s.
                intro.Insert(0.3f + i * BUTTON_STAGGER, buttons[i].DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
            }

            return intro;
        }
    }
}
