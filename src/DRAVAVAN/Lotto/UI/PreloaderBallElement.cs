/*
 * Plays a preloader ball's bounce: the ball rocks and then returns, while its shadow slides out,
 * shrinks and comes back, and the ball swaps between an orange and a white image. IsEnabled works
 * as a latch. After SetEnabledFinal, EnableBall always shows orange until Reset clears it. Animate
 * builds one DOTween sequence that is 0.6 s long, and Reset and DisposeSelf kill that sequence and
 * any tweens on the two transforms.
 */
using DG.Tweening;
using Altetia.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
    public class PreloaderBallElement : KMonoBehaviour
    {
        // <header name="Image"/>
        [Header( "Image" )]
        [SerializeField]
        public RectTransform BallAnchor;
        [SerializeField]
        public RectTransform Shadow;


        // <header name="Images"/>
        [Header( "Images" )]
        [SerializeField]
        public Image BallOrange;
        [SerializeField]
        public Image BallWhite;


        // <header name="Private Attributes"/>
        private Sequence m_Sequence;


        public bool IsEnabled { get; private set; }

        
        /// <summary>
        /// Orange and white are always opposite each other. While the IsEnabled latch is set, the
        /// argument is forced to true. Example: after SetEnabledFinal, EnableBall(false) still
        /// shows orange.
        /// </summary>
        public void EnableBall( bool isEnabled )
        {
            if( IsEnabled )
            {
                isEnabled = true;
            }

            BallOrange.enabled   = isEnabled;
            BallWhite.enabled    = !isEnabled;
        }

        public void SetEnabledFinal()
        {
            EnableBall( true );
            IsEnabled = true;
        }

        public void Reset()
        {
            // Tweens are killed first so they cannot overwrite the rest pose that is set next.
            KillSequence();

            Shadow.DOKill();
            BallAnchor.DOKill();

            // The latch is cleared before EnableBall(false). In the other order, the latch would
            // force the orange image back on.
            IsEnabled = false;
            EnableBall( false );
            BallAnchor.localEulerAngles = Vector3.zero;
            // This is the shadow's rest pose. Animate tweens only X and scale, so Y stays at -35.
            Shadow.anchoredPosition     = new Vector2( 0f, -35f );
            Shadow.localScale           = Vector3.one;
        }

        /// <summary>
        /// direction is the z angle in degrees for the ball and shadowDistance is the shadow's
        /// anchored X. Example: Animate(20, 15) tilts the ball to 20° and moves the shadow to x 15
        /// at half scale over 0.3 s, then goes back to 0°, x 0 and scale 1 by 0.6 s.
        /// </summary>
        public Sequence Animate( float direction, float shadowDistance )
        {
            KillSequence();
            EnableBall( true );

            m_Sequence = DOTween.Sequence();

            const float phaseTime = 0.3f;
            Vector3 angle = new Vector3( 0f, 0f, direction );
            m_Sequence.Insert( 0, BallAnchor.DOLocalRotate( angle, phaseTime ).SetEase( Ease.OutQuad ) );
            m_Sequence.Insert( phaseTime, BallAnchor.DOLocalRotate( Vector3.zero, phaseTime ).SetEase( Ease.InQuad ) );

            m_Sequence.Insert( 0, Shadow.DOAnchorPosX( shadowDistance, phaseTime, false ).SetEase( Ease.OutQuad ) );
            m_Sequence.Insert( phaseTime, Shadow.DOAnchorPosX( 0f, phaseTime, false ).SetEase( Ease.InQuad ) );

            m_Sequence.Insert( 0, Shadow.DOScale( 0.5f, phaseTime ).SetEase( Ease.OutQuad ) );
            m_Sequence.Insert( phaseTime, Shadow.DOScale( 1f, phaseTime ).SetEase( Ease.InQuad ) );
            // At the end of the sequence the ball goes back to white, unless the latch has been
            // set by then.
            m_Sequence.InsertCallback( phaseTime * 2, () => EnableBall( false ) );

            // The sequence is returned so the caller can chain or wait on it, and it is also kept
            // so KillSequence can stop it.
            return m_Sequence;
        }

        private void KillSequence()
        {
            m_Sequence.Kill();
        }

        protected override void DisposeSelf()
        {
            KillSequence();


            // DOKill on each transform also stops tweens that target it from outside this
            // element's sequence.
            Shadow.DOKill();
            BallAnchor.DOKill();

            base.DisposeSelf();
        }
    }
}
