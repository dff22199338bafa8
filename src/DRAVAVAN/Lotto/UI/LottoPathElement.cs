/*
 * Shows a day or night lotto path element in an active or an inactive look. Awake creates a named
 * UpdateHandle. Start hides both inactive overlays, subscribes HandleOnUpdate to the handle's
 * update event and runs it once right away. Activate and Deactivate set the overlays and the
 * optional sweeps badges, and Activate also asks the host controller to play three animations; two
 * flags let each of them act only on a change of state, except the very first call, which always
 * acts. DisposeSelf releases the handle before the base disposal.
 */
using System;
using Altetia.Core;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.UI;
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Its serialized references are set in the scene: the inactive overlays are used without null
    /// checks, so both must be assigned, while the two sweeps badges may be left empty.
    /// </summary>
    public class LottoPathElement : KMonoBehaviour
    {
        // <header name="Serialized Fields"/>

        [SerializeField]
        public BaseLottoBlastButton ActiveBtnDay;

        [SerializeField]
        public BaseLottoBlastButton ActiveBtnNight;

        [SerializeField]
        public GameObject InActiveStateDay;

        [SerializeField]
        public GameObject InActiveStateNight;

        [SerializeField]
        public GameObject ActiveSweepsBadge;

        [SerializeField]
        public GameObject InActiveSweepsBadge;

        [SerializeField]
        public tk2dTextMesh CountdownLblDay;

        [SerializeField]
        public tk2dTextMesh CountdownLblNight;

        [SerializeField]
        public tk2dTextMesh PlayLblNightActive;

        [SerializeField]
        public tk2dTextMesh PlayLblNightInActive;

        [SerializeField]
        public tk2dTextMesh PlayLblDayActive;

        [SerializeField]
        public tk2dTextMesh PlayLblDayInActive;

        // <header name="Private Attributes"/>
        private bool m_IsActivated;
        /// <summary>
        /// Stays false until the first Activate or Deactivate call, so that call goes through even
        /// when m_IsActivated already holds the requested value.
        /// </summary>
        private bool m_HasInitialized;
        /// <summary>
        /// Created once in Awake and released and cleared in DisposeSelf.
        /// </summary>
        private UpdateHandle m_UpdateHandle;

        public override void Awake()
        {
            base.Awake();

            // The null check keeps a repeated Awake from creating a second handle.
            if( m_UpdateHandle == null )
            {
                m_UpdateHandle = UpdateHandle.Create( "Lotto Path Element " + this.name );
            }
        }

        private void HandleOnAvailabilityChange( System.Object sender, EventArgs e )
        {
        }

        public override void Start()
        {
            base.Start();

            InActiveStateDay.SetActive( false );
            InActiveStateNight.SetActive( false );

            // Subscribing before the direct call means later updates come from the handle, while
            // the direct call handles the first frame without waiting for the first tick.
            m_UpdateHandle.OnUpdate += HandleOnUpdate;
            HandleOnUpdate( null, null );
        }

        private void Activate( bool _isDay )
        {
            // Acts only on a change into the active state. Example: a first call on a fresh
            // element goes through because m_HasInitialized is false, and a second call returns at
            // once because both flags are now true.
            if( !m_IsActivated || !m_HasInitialized )
            {
                m_IsActivated = true;
                m_HasInitialized = true;

                if( _isDay )
                {
                    InActiveStateDay.SetActive( false );
                    InActiveStateNight.SetActive( false );
                }
                else
                {
                    InActiveStateDay.SetActive( false );
                    InActiveStateNight.SetActive( false );
                }

                // The badges are optional, so each is checked for null before its visibility
                // changes.
                if( ActiveSweepsBadge != null )
                {
                    ActiveSweepsBadge.SetActive( true );
                }

                if( InActiveSweepsBadge != null )
                {
                    InActiveSweepsBadge.SetActive( false );
                }

                // The three clip names go to the host controller in this order, and they play only
                // when the state changes into active.
                AppContent.Instance.HostController.PlaySequencedAnimations( new string[]{ "WhilePulled_2.anim", "WhilePulled_8.anim", "WhilePulled_9.anim" }, true, true );
            }
        }

        private void Deactivate( bool _isDay )
        {
            // Acts on a change into the inactive state, or on the very first call, which matches
            // the fresh false value of m_IsActivated.
            if( m_IsActivated || !m_HasInitialized )
            {
                m_HasInitialized = true;
                m_IsActivated      = false;

                // Shows only the overlay for the current time of day and hides the other one.
                if( _isDay )
                {
                    InActiveStateDay.SetActive( true );
                    InActiveStateNight.SetActive( false );
                }
                else
                {
                    InActiveStateDay.SetActive( false );
                    InActiveStateNight.SetActive( true );
                }

                if( ActiveSweepsBadge != null )
                {
                    ActiveSweepsBadge.SetActive( false );
                }

                if( InActiveSweepsBadge != null )
                {
                    InActiveSweepsBadge.SetActive( true );
                }
            }
        }

        private void HandleOnUpdate( System.Object sender, EventArgs _args )
        {
            if( !m_IsActivated )
            {
            }
        }

        protected override void DisposeSelf()
        {
            // Clearing the field after Dispose stops a second DisposeSelf call from disposing the
            // same handle again.
            if( m_UpdateHandle != null )
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            base.DisposeSelf();
        }
    }
}
