/*
 * Slides a prompt's ContentVisuals panel vertically with DOTween anchored-position tweens. It
 * comes in from one ScreenHeight above its laid-out y and goes out to a fixed y of -ScreenHeight.
 * Subclasses must assign ContentVisuals and ScreenHeight before PlayIn or PlayOut runs.
 */
using UnityEngine;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
    public abstract class AbstractPromptController : BaseLottoUGUIController
    {
        protected RectTransform ContentVisuals;
        protected float ScreenHeight;

        public AbstractPromptController(string contentGroupID, string contentPrefabID, params string[] contentRequiredLibraries) : base(contentGroupID, contentPrefabID, contentRequiredLibraries) { }

        /// <summary>
        /// Example: a panel laid out at y 40 with ScreenHeight 1000 jumps to 1040. Running tweens
        /// are killed, and it then eases back to 40 with an overshoot over 0.5 seconds before
        /// PlayInComplete.
        /// </summary>
        protected override void PlayIn()
        {
            //Save final
            float _origPosition = ContentVisuals.anchoredPosition.y;

            //Move out of the way
            ContentVisuals.anchoredPosition += new Vector2(0f, ScreenHeight);

            //Anim In
            ContentVisuals.DOKill();

            //Anim In!
            ContentVisuals.DOAnchorPosY(_origPosition, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);
        }

        protected override void PlayInComplete()
        {
            base.PlayInComplete();
        }

        protected override void PlayOut()
        {
            ContentVisuals.DOKill();
            ContentVisuals.DOAnchorPosY(-ScreenHeight, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);
        }

        protected override void DisposeSelf()
        {
            //Cached vars
            ContentVisuals = null;

            base.DisposeSelf();
        }
    }
}
