/*
 * Shows a prize wheel as a spin button or as a countdown, depending on whether PrizeWheelResetTime
 * seconds have passed since the user's LastPlayedPrizeWheelAt. Start hides both looks, caches the
 * wait time, subscribes HandleOnUpdate and runs it once, so one look is chosen on the first frame.
 * On each update the elapsed time is measured in UTC. Activate or Deactivate is then called, and
 * they act only on a change. The star burst spins while the wheel is active, and the label shows
 * the remaining HH:MM:SS while it is not.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Altetia.Core;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.UI
{
    public class PrizeWheelElement : KMonoBehaviour
    {
        // <header name="Serialized Fields"/>

        [SerializeField]
        public BaseLottoBlastButton ActiveBtn;

        [SerializeField]
        public GameObject InActiveState;

        [SerializeField]
        public TextMeshPro CountdownLbl;

        [SerializeField]
        public Transform StarBurst;
        
        [SerializeField]
        public TextMeshPro SpinNowLbl;

        // <header name="Private Attributes"/>
        private float      m_TotalWaitSeconds;
        private bool       m_IsActivated;
        /// <summary>
        /// False until the first Activate or Deactivate, so the first call always applies its look.
        /// </summary>
        private bool       m_HasInitialized;
        private UpdateHandle m_UpdateHandle;

        public override void Awake()
        {
            base.Awake();

            if( m_UpdateHandle == null )
            {
                m_UpdateHandle = UpdateHandle.Create( "Prize Wheel Element " + this.name );
            }
        }

        public override void Start()
        {
            base.Start();

            ActiveBtn.gameObject.SetActive( false );
            InActiveState.SetActive( false );

            m_TotalWaitSeconds = AppContent.Instance.AppData.Config.PrizeWheelResetTime;

            m_UpdateHandle.OnUpdate += HandleOnUpdate;
            HandleOnUpdate( null, null );
        }

        private void Activate()
        {
            // The animations play only when the state changes into active, not on every frame.
            if( !m_IsActivated || !m_HasInitialized )
            {
                m_IsActivated = true;
                m_HasInitialized = true;
                
                InActiveState.SetActive( false );
                ActiveBtn.gameObject.SetActive( true );
                AppContent.Instance.HostController.PlaySequencedAnimations( new string[]{ "WhilePulled_2.anim", "WhilePulled_8.anim", "WhilePulled_9.anim" }, true, true );
            }
        }

        private void Deactivate()
        {
            if( m_IsActivated || !m_HasInitialized )
            {
                m_HasInitialized = true;
                m_IsActivated = false;

                InActiveState.SetActive( true );
                ActiveBtn.gameObject.SetActive( false );
            }
        }

        private void HandleOnUpdate( System.Object sender, EventArgs _args )
        {
            // Updates are skipped after disposal and before the user data has been loaded.
            if( IsDisposed || AppContent.Instance.UserData == null )
            {
                return;
            }
            // Local time minus the UTC offset gives UTC. Example: 14:00 local at UTC+2 gives
            // 12:00.
            DateTime currentTime = DateTime.Now;
				TimeSpan currentOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(currentTime);
				currentTime = currentTime.Subtract(currentOffset);
            // LastPlayedPrizeWheelAt is read as a tick count through the DateTime(long)
            // constructor.
            TimeSpan timeDiff = currentTime.Subtract(new DateTime(AppContent.Instance.UserData.LastPlayedPrizeWheelAt));

            if( timeDiff.TotalSeconds >= AppContent.Instance.AppData.Config.PrizeWheelResetTime )
            {
                Activate();
            }
            else
            {
                Deactivate();
            }

            if( m_IsActivated )
            {
                if( StarBurst != null )
                {
                    // Scaling by Time.deltaTime turns -10 into 10 degrees per second about z,
                    // whatever the frame rate.
                    StarBurst.Rotate( 0f, 0f, -10f * Time.deltaTime );
                }
            }
            else
            {
                // Example: with a wait of 86400 s and 3600 s elapsed, 82800 s remain, which shows
                // as 23:00:00.
                TimeSpan timeSpan = TimeSpan.FromSeconds( m_TotalWaitSeconds - (float)timeDiff.TotalSeconds );

                CountdownLbl.text = string.Format( "{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds );
            }
        }

        protected override void DisposeSelf()
        {
            if( m_UpdateHandle != null )
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            base.DisposeSelf();
        }
    }
}
