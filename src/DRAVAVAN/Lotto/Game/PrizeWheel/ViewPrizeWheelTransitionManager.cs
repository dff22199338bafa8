/*
 * Drives the prize wheel's one-shot intro hint: Init snaps each animated part to its serialized
 * start pose and shows the help overlay, then StartIntro returns a DOTween sequence that fades the
 * help in, slides the wheel anchor in, and swings a hand and a circle through a swipe gesture
 * before fading the help out. Init must run first, because each tween animates from whatever value
 * is current when it starts. Listeners hear a swipe start as the fade-in begins and a progress bar
 * show request once it ends. A hide request goes out only when a caller invokes
 * RequestProgressBarHide.
 */
namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using DG.Tweening;
    using Data;
    using Util;
    using UnityEngine;

    [Serializable]
    public class ViewPrizeWheelTransitionManager
    {
        [SerializeField] public CanvasGroup HelpContainer;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public RectTransform WheelAnchor;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public RectTransform HandContainer;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public RectTransform Hand;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public RectTransform CircleContainer;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public RectTransform Circle;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public RectTransform CircleBlur;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public RectTransform Line;

        [SerializeField] float m_WheelAnchorStartPositionX;

        [SerializeField] float m_WheelAnchorEndPositionX;

        [SerializeField] float m_HandStartRotationZ;

        [SerializeField] float m_HandEndRotationZ;

        [SerializeField] Vector2 m_HandStartPosition;

        [SerializeField] Vector2 m_HandEndPosition;

        [SerializeField] float m_HandStartPositionX;

        [SerializeField] float m_HandEndPositionX;

        [SerializeField] float m_CircleStartRotationZ;

        [SerializeField] float m_CircleEndRotationZ;

        /// <summary>
        /// Circle's swoosh returns to this X, but Init does not apply it, so Circle starts from its
        /// laid-out X.
        /// </summary>
        [SerializeField] float m_CircleStartPositionX;

        [SerializeField] float m_CircleEndPositionX;

        [SerializeField] Vector2 m_CircleStartPosition;

        [SerializeField] Vector2 m_CircleEndPosition;

        public event EventHandler OnSwipeStart;

        public event EventHandler OnRequestProgressBarShow;

        public event EventHandler OnRequestProgressBarHide;

        public void Init()
        {
            HelpContainer.alpha = 0f;
            WheelAnchor.anchoredPosition = new Vector2( m_WheelAnchorStartPositionX, WheelAnchor.anchoredPosition.y );
            HandContainer.anchoredPosition = m_HandStartPosition;
            HandContainer.eulerAngles = new Vector3( 0f, 0f, m_HandStartRotationZ );
            Hand.anchoredPosition = new Vector2( m_HandStartPositionX, Hand.anchoredPosition.y );
            CircleContainer.anchoredPosition = m_CircleStartPosition;
            CircleContainer.eulerAngles = new Vector3( 0f, 0f, m_CircleStartRotationZ );
            HelpContainer.gameObject.SetActive( true );
        }

        public Sequence StartIntro()
        {
            // Timeline in seconds: t is 1 after the increment, so the fade-in runs 1.0 to 1.5.
            // Wheel, hand and circle motion runs 1.5 to 2.5, and the wheel's OutBack slide ends at
            // 2.2. Each swoosh goes out from 1.5 to 2.0 and back from 2.0 to 2.5, and the fade-out
            // runs 2.5 to 3.0.
            var ease = Ease.InOutQuad;
            var fadeDuration = 0.5f;
            var anticipationDuration = 1f;
            var swooshDuration = anticipationDuration / 2;
            var t = 0f;
            // The increment leaves a one-second idle lead-in before anything moves.
            t++;
            var seq = DOTween.Sequence();
            seq.Insert( t, HelpContainer.DOFade( 1f, fadeDuration ) );
            seq.InsertCallback( t, DispatchSwipeStart );
            t += fadeDuration;
            seq.InsertCallback( t, RequestProgressBarShow );
            seq.Insert( t, WheelAnchor.DOAnchorPosX( m_WheelAnchorEndPositionX, 0.7f ).SetEase( Ease.OutBack ) );
            seq.Insert( t, HandContainer.DOLocalMove( new Vector3( m_HandEndPosition.x, m_HandEndPosition.y, 0f ), anticipationDuration ).SetEase( ease ) );
            seq.Insert( t, HandContainer.DOLocalRotate( new Vector3( 0f, 0f, m_HandEndRotationZ ), anticipationDuration ).SetEase( ease ) );
            // The out-and-back X swoosh splits the one-second anticipation into an InQuad half and
            // an OutQuad half, so Hand ends back at m_HandStartPositionX.
            seq.Insert( t, Hand.DOLocalMoveX( m_HandEndPositionX, swooshDuration ).SetEase( Ease.InQuad ) );
            seq.Insert( t + swooshDuration, Hand.DOLocalMoveX( m_HandStartPositionX, swooshDuration ).SetEase( Ease.OutQuad ) );
            seq.Insert( t, CircleContainer.DOLocalMove( new Vector3( m_CircleEndPosition.x, m_CircleEndPosition.y, 0f ), anticipationDuration ).SetEase( ease ) );
            seq.Insert( t, CircleContainer.DOLocalRotate( new Vector3( 0f, 0f, m_CircleEndRotationZ ), anticipationDuration ).SetEase( ease ) );
            seq.Insert( t, Circle.DOLocalMoveX( m_CircleEndPositionX, swooshDuration ).SetEase( Ease.InQuad ) );
            seq.Insert( t + swooshDuration, Circle.DOLocalMoveX( m_CircleStartPositionX, swooshDuration ).SetEase( Ease.OutQuad ) );
            t += anticipationDuration;
            seq.Insert( t, HelpContainer.DOFade( 0f, fadeDuration ) );
            // The overlay is deactivated only when the sequence completes; it stays active until
            // then.
            seq.OnComplete(HandleIntroSequenceOnComplete);

            return seq;
        }

        private void HandleIntroSequenceOnComplete()
        {
            HelpContainer.gameObject.SetActive(false);
        }

        private void RequestProgressBarShow()
        {
            OnRequestProgressBarShow.Dispatch( this );
        }

        /// <summary>
        /// Public and not scheduled by the sequence, so the caller decides when the progress bar
        /// hides.
        /// </summary>
        public void RequestProgressBarHide()
        {
            OnRequestProgressBarHide.Dispatch( this );
        }

        private void DispatchSwipeStart()
        {
            OnSwipeStart.Dispatch( this );
        }
    }
}
