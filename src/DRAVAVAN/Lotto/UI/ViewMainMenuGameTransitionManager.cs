using System;
using DG.Tweening;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Moves one game layout of the main menu (card mode or arcade mode) and its bouncing ball.
    /// The card-mode layout leaves and enters on the left, the arcade layout on the right.
    /// </summary>
    [Serializable]
    public class ViewMainMenuGameTransitionManager
    {
        private const float SWIPE_OFFSET_X = 2000f;
        private const float SWIPE_DURATION = 1f;

#pragma warning disable 0649
        [SerializeField]
        public RectTransform Container;

        [SerializeField]
        public MainMenuBallBounceElement Ball;

        [SerializeField]
        public bool IsLottoGame;
#pragma warning restore 0649

        private float m_RestPosX;

        /// <summary>
        /// Records the layout's resting position. The layout that opens the menu waits at full
        /// size for StartIntro to drop its ball in; the other one is parked off screen for SwipeIn.
        /// </summary>
        public void Init(bool _isInitialScreen)
        {
            m_RestPosX = Container.anchoredPosition.x;
            Ball.Init(_isInitialScreen, IsLottoGame);

            if (_isInitialScreen)
            {
                Container.localScale = Vector3.zero;
            }
            else
            {
                Container.anchoredPosition = new Vector2(m_RestPosX + GetSwipeOffset(), Container.anchoredPosition.y);
            }
        }

        public Sequence StartIntro()
        {
            Sequence seq = DOTween.Sequence();
            seq.Insert(0f, Container.DOScale(1f, 0.5f).SetEase(Ease.OutBack));
            seq.Insert(0.25f, Ball.BallPlayIn());
            return seq;
        }

        public Sequence StartOutro()
        {
            Sequence seq = DOTween.Sequence();
            seq.Insert(0f, Ball.BallPlayOut());
            seq.Insert(0.5f, Container.DOScale(0f, 0.5f).SetEase(Ease.InBack));
            return seq;
        }

        public Sequence SwipeIn()
        {
            Container.localScale = Vector3.one;
            Sequence seq = DOTween.Sequence();
            seq.Insert(0f, Container.DOAnchorPosX(m_RestPosX, SWIPE_DURATION).SetEase(Ease.OutQuad));
            seq.Insert(0f, Ball.SwipeIn());
            return seq;
        }

        public Sequence SwipeOut()
        {
            Sequence seq = DOTween.Sequence();
            seq.Insert(0f, Container.DOAnchorPosX(m_RestPosX + GetSwipeOffset(), SWIPE_DURATION).SetEase(Ease.InQuad));
            seq.Insert(0f, Ball.SwipeOut());
            return seq;
        }

        public void KillAll()
        {
            Container.DOKill();
        }

        private float GetSwipeOffset()
        {
            return IsLottoGame ? -SWIPE_OFFSET_X : SWIPE_OFFSET_X;
        }
    }
}
