/*
 * Moves a physics-driven ball out to a shown position and later back into physics. Show makes the
 * body kinematic and tweens to the base point. OnArriveAtBase then brightens the ball, switches
 * its layer and tweens it to the target, and OnArriveAtTarget bounces it and raises
 * OnAnimateInCompleted. Hide reverses this through OnHideAtBase, which restores the faded look,
 * physics and layer before raising OnAnimateOutCompleted. Setting IsSlammed speeds up the running
 * tween and stops the travel sound.
 */
using Altetia.DelayedExecution;
using Altetia.Audio;
using DG.Tweening;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class LottoBonusResultElement : LottoPhysicsBall
    {
        /// <summary>
        /// Tween time scale used while slammed: a 0.6 s move finishes in 0.3 s.
        /// </summary>
        private const float SLAM_TIME_SCALE = 2.0f;

        [SerializeField]
        public TMPro.TextMeshPro LetterLbl;

        public EventHandler OnAnimateOutCompleted;
        public EventHandler OnAnimateInCompleted;

        private bool m_IsBoostBonus;
        /// <summary>
        /// True while the ball is under physics rather than shown; Hide uses it to skip the return
        /// animation.
        /// </summary>
        private bool m_IsPhysicsActive;
        private Vector3 m_WorldSpawnPoint;
        private Vector3 m_WorldBasePoint;
        private Vector3 m_WorldTargetPoint;
        private AudioElement m_TubeSFX;
        private tk2dBaseSprite m_Sprite;
        private Color m_FadedColor;
        private Color m_NormalColor;
        private Vector3 m_FadedScale;
        private Sequence m_ActiveTween;
        private bool m_IsSlammed;

        public bool IsBoostBonus
        {
            get { return m_IsBoostBonus; }
            set { m_IsBoostBonus = value; }
        }

        public bool IsSlammed
        {
            get
            {
                return m_IsSlammed;
            }
            set
            {
                // Only a change to true acts; clearing the flag leaves the running tween at its
                // current speed.
                if( value != m_IsSlammed )
                {
                    m_IsSlammed = value;
                    if( m_IsSlammed )
                    {
                        if( m_ActiveTween != null )
                        {
                            m_ActiveTween.timeScale = SLAM_TIME_SCALE;
                        }
                        if( m_TubeSFX != null )
                        {
                            m_TubeSFX.Stop();
                        }
                    }
                }
            }
        }

        public override void Awake()
        {
            base.Awake();

            // Captures the scene position as the spawn point, which SetSpawnPoints and
            // OnHideAtBase depend on, so Awake must run before them.
            m_WorldSpawnPoint = transform.position;
            
            m_FadedScale = new Vector3( 0.8f, 0.8f, 1f );
            m_FadedColor = new Color( 1f, 1f, 1f, 0.75f );
            m_NormalColor = new Color( 1f, 1f, 1f, 1f );
            transform.localScale = m_FadedScale;

            m_Sprite = GetComponentInChildren<tk2dBaseSprite>();
            m_Sprite.color = m_FadedColor;

            m_IsPhysicsActive = true;
        }

        public void SetSpawnPoints( Vector3 _spawnBase, Vector3 _targetRest )
        {
            m_WorldBasePoint = _spawnBase;
            // The base point takes the spawn depth so the first tween moves the ball in its own
            // plane; the target keeps its own depth.
            m_WorldBasePoint.z = m_WorldSpawnPoint.z;
            m_WorldTargetPoint = _targetRest;
        }

        public void Hide()
        {
            m_IsSlammed = false;
            // A ball that was never shown has nothing to undo, so the out event is raised at once.
            if( m_IsPhysicsActive )
            {
                OnAnimateOutCompleted.Dispatch(this);
            }
            else
            {
                Vector3 target = m_WorldBasePoint;
                target.z = m_WorldTargetPoint.z;
                // Duration is half the distance: a ball 4 units from base takes 2 s.
                var dist = ( transform.position - target ).magnitude;

                var rot = UnityEngine.Random.Range( -120f, 120f );
                m_ActiveTween = DOTween.Sequence()
                    .Insert( 0f, transform.DOMove( target, dist * 0.5f ) )
                    .Insert( 0f, transform.DOLocalRotate( new Vector3( 0f, 0f, rot ), dist * 0.5f, RotateMode.WorldAxisAdd ) )
                    .SetEase( Ease.InExpo )
                    .OnComplete( OnHideAtBase );

                // m_IsSlammed was cleared at the top of Hide, so this tween starts at normal speed
                // and speeds up only if IsSlammed is set while it runs.
                m_ActiveTween.timeScale =  m_IsSlammed ? SLAM_TIME_SCALE : 1.0f;
            }
        }

        private void OnHideAtBase()
        {
            transform.localScale = m_FadedScale;
            m_Sprite.color = m_FadedColor;
            transform.position = m_WorldSpawnPoint;
            // Hands the ball back to physics only after it has been placed at the spawn point.
            m_Body.isKinematic = false;
            gameObject.layer = LayerMask.NameToLayer("LottoBalls");
            m_IsPhysicsActive = true;
            OnAnimateOutCompleted.Dispatch(this);
        }

        public void Show()
        {
            m_IsPhysicsActive = false;
            // Kinematic so physics does not fight the tween.
            m_Body.isKinematic = true;
            m_ActiveTween = DOTween.Sequence()
                .Insert( 0f, transform.DOMove( m_WorldBasePoint, 0.4f ) )
                .Insert( 0f, transform.DOLocalRotate( new Vector3( 0f, 0f, 145f ), 0.4f, RotateMode.WorldAxisAdd ) )
                .SetEase( Ease.Linear )
                .OnComplete( OnArriveAtBase );

            m_ActiveTween.timeScale =  m_IsSlammed ? SLAM_TIME_SCALE : 1.0f;
        }

        private void OnArriveAtBase()
        {
            transform.localScale = Vector3.one;
            m_Sprite.color = m_NormalColor;

            if( !m_IsSlammed )
            {
                m_TubeSFX = AppContent.Instance.AudioManager.Play("LBTUBE.wav");
            }

            // Jumps to the base point at the target's depth with a random tilt, and the tween
            // below untwists it while sliding it to the target.
            Vector3 pos = m_WorldBasePoint;
            pos.z = m_WorldTargetPoint.z;
            transform.position = pos;
            var rot = UnityEngine.Random.Range( 120f, 240f );
            transform.localRotation = Quaternion.Euler( 0f, 0f, rot );
            // Switches to the display layer here; OnHideAtBase switches it back to LottoBalls.
            gameObject.layer = LayerMask.NameToLayer("TK2DDisplay");
            m_ActiveTween = DOTween.Sequence()
                .Insert( 0f, transform.DOMove( m_WorldTargetPoint, 0.6f ) )
                .Insert( 0f, transform.DOLocalRotateQuaternion( Quaternion.identity, 0.6f ) )
                .SetEase( Ease.OutExpo )
                .OnComplete( OnArriveAtTarget );

            m_ActiveTween.timeScale =  m_IsSlammed ? SLAM_TIME_SCALE : 1.0f;
        }

        private void OnArriveAtTarget()
        {
            if( m_TubeSFX != null )
            {
                m_TubeSFX.Stop();
            }
            m_ActiveTween = null;
            transform.DOScale( new Vector3( 1.1f, 1.1f, 1.1f ), 0.25f ).SetEase( Ease.OutBounce ).SetLoops( 2, LoopType.Yoyo );
            OnAnimateInCompleted.Dispatch(this);
        }

        protected override void DisposeSelf()
        {
            if( m_TubeSFX != null )
            {
                m_TubeSFX.Stop();
                m_TubeSFX = null;
            }
            OnAnimateOutCompleted = null;
            OnAnimateInCompleted = null;
            base.DisposeSelf();
        }
    }
}
