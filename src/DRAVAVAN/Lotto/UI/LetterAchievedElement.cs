/*
 * Plays a letter's reveal: the lit letter and a star burst grow in from zero after a caller-given
 * delay, and a pop sound and star particles start after that same delay. Awake hides the lit parts
 * and creates the update handle, so it must run before Show. The per-frame handler keeps the burst
 * turning, and the letter's grow completion hides the unlit letter underneath.
 */
using DG.Tweening;
using Altetia.DelayedExecution;
using Altetia.Core;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class LetterAchievedElement : KMonoBehaviour
    {
        [SerializeField]
        public GameObject ActiveLetter;

        [SerializeField]
        public GameObject InactiveLetter;

        [SerializeField]
        public Transform StarBurst;

        [SerializeField]
        public ParticleSystem StarParticles;

        /// <summary>
        /// Id of the pending particle call, kept so a repeated Show can cancel it before scheduling
        /// a new one.
        /// </summary>
        private uint m_WaitParticles;
        private UpdateHandle m_UpdateHandle = null;

        public override void Awake()
        {
            base.Awake();

            ActiveLetter.SetActive(false);
            StarParticles.gameObject.SetActive(false);
            StarBurst.gameObject.SetActive(false);

            if (m_UpdateHandle == null)
            {
                m_UpdateHandle = UpdateHandle.Create("Letter Achieved Element " + name);
            }
        }

        public void Show( float _delay )
        {
            m_UpdateHandle.OnUpdate += HandleOnUpdate;

            // Starting at zero scale keeps the letter invisible through the delay even though it
            // is already active.
            ActiveLetter.transform.localScale = Vector3.zero;
            ActiveLetter.SetActive( true );
            StarBurst.gameObject.SetActive( true );
            StarBurst.localScale = Vector3.zero;

            m_UpdateHandle.CallLaterSeconds( _delay, () => 
            {
                AppContent.Instance.AudioManager.Play("LBPOP.wav");
            });

            ActiveLetter.transform.DOScale( Vector3.one, 0.5f ).SetEase( Ease.OutBack ).SetDelay( _delay ).OnComplete( OnActiveTweenComplete );
            StarBurst.DOScale( Vector3.one, 0.5f ).SetEase( Ease.OutBack ).SetDelay( _delay );

            m_UpdateHandle.CancelCall( m_WaitParticles );
            m_WaitParticles = m_UpdateHandle.CallLaterSeconds( _delay, OnShowParticles );
        }

        private void OnActiveTweenComplete()
        {
            // The unlit letter stays up until the lit one reaches full size, so it covers the slot
            // throughout the grow.
            InactiveLetter.SetActive( false );
        }

        private void OnShowParticles()
        {
            StarParticles.gameObject.SetActive( true );
            StarParticles.Play();
        }

        private void HandleOnUpdate( System.Object _sender, EventArgs _args )
        {
            // Turns the burst at minus five degrees per second about Z, scaled by frame time so
            // the speed does not depend on frame rate.
            StarBurst.Rotate( 0f, 0f, ( -5f * Time.deltaTime ) );
        }

        protected override void DisposeSelf()
        {
            if ( m_UpdateHandle != null )
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            StarParticles.Stop();
            StarBurst.DOKill();
            ActiveLetter.transform.DOKill();
            base.DisposeSelf();
        }
    }
}
