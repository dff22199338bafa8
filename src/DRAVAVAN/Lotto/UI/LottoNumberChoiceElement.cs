/*
 * Shows one numbered lotto card in exactly one of six looks: normal, win, wild, boosted, win in
 * order or win token. Each flag property reruns SetState, which hides every look and picks one by
 * priority. Two broadcast messages then swap the shown look in place, one favouring the wild look
 * and one cycling through the non-wild looks. A card flip hides all looks until a delayed stop
 * restores the chosen one and raises OnCardFlipAnimateCompleted. Awake must run first, since it
 * creates the update handle and subscribes to the messages.
 */
using Altetia.DelayedExecution;
using Altetia.Util;
using Altetia.Core;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class LottoNumberChoiceElement : KMonoBehaviour
    {
        [HeaderAttribute("GameObjects")]
        [SerializeField]
        public GameObject NormalSP;

        [SerializeField]
        public GameObject WinSP;

        [SerializeField]
        public GameObject WildSP;

        [SerializeField]
        public GameObject BoostedSP;

        [SerializeField]
        public GameObject WinInOrderSP;

        [SerializeField]
        public GameObject WinTokenSP;

        [HeaderAttribute("TextMeshPros")]
        [SerializeField]
        public TMPro.TextMeshPro NormalLbl;

        [SerializeField]
        public TMPro.TextMeshPro WinLbl;

        [SerializeField]
        public TMPro.TextMeshPro WildLbl;

        [SerializeField]
        public TMPro.TextMeshPro BoostedLbl;

        [SerializeField]
        public TMPro.TextMeshPro WinInOrderLbl;

        [SerializeField]
        public TMPro.TextMeshPro WinTokenLbl;

        [HeaderAttribute("ParticleSystems")]
        [SerializeField]
        public ParticleSystem WinInOrderBubbleParticles;

        [SerializeField]
        public ParticleSystem WinInOrderStarParticles;

        [SerializeField]
        public ParticleSystem WinTokenBubbleParticles;

        [SerializeField]
        [HeaderAttribute("Misc")]
        public tk2dSpriteAnimator CardFlip;

        public EventHandler OnCardFlipAnimateCompleted;

        private int m_Number;

        private bool m_IsWin;
        private bool m_IsWinInOrder;

        private bool m_IsWild;
        private bool m_IsCollection;
        private bool m_IsTokenBall;
        private bool m_IsBoosted;
        
        /// <summary>
        /// The look object currently shown; the message handlers deactivate it when switching, so
        /// it must match what is actually active.
        /// </summary>
        private GameObject m_PreviousActiveState;
        /// <summary>
        /// True when the shown look is the boosted one, which lets the normal message alternate a
        /// boosted win between the boosted and win looks.
        /// </summary>
        private bool m_PreviousActiveNormalIsBoost;

        /// <summary>
        /// Set by the wild message and cleared by the normal message; it starts false, so wild wins
        /// are not shown as wild until the first wild message arrives.
        /// </summary>
        private bool m_ShouldShowWild;

        /// <summary>
        /// Id of the pending flip stop, kept so a later StopAnimateCardFlip can replace it.
        /// </summary>
        private uint m_CardFlipDelayID;
        private bool m_HasShownWinInOrderParticles;

        private UpdateHandle m_UpdateHandle = null;

        public bool IsWin
        {
            get { return m_IsWin; }
            set
            {
                m_IsWin = value;
                SetState();
            }
        }

        public bool IsWinInOrder
        {
            get { return m_IsWinInOrder; }
            set
            {
                m_IsWinInOrder = value;
                SetState();
            }
        }

        public bool IsWild
        {
            get { return m_IsWild; }
            set
            {
                m_IsWild = value;
                SetState();
            }
        }

        public bool IsCollection
        {
            get { return m_IsCollection; }
            set
            {
                m_IsCollection = value;
                SetState();
            }
        }

        public bool IsTokenBall
        {
            get { return m_IsTokenBall; }
            set
            {
                m_IsTokenBall = value;
                SetState();
            }
        }

        public bool IsBoosted
        {
            get { return m_IsBoosted; }
            set
            {
                m_IsBoosted = value;
                SetState();
            }
        }

        public int Number
        {
            get { return m_Number; }
            set
            {
                m_Number = value;
                // Every look carries its own label, so each one gets the number and a later state
                // change needs no relabel.
                NormalLbl.text = WinLbl.text = WildLbl.text = BoostedLbl.text = WinInOrderLbl.text = WinTokenLbl.text = m_Number.ToString();
            }
        }

        public override void Awake()
        {
            base.Awake();

            m_CardFlipDelayID = 0;

            if( m_UpdateHandle == null )
            {
                m_UpdateHandle = UpdateHandle.Create("Lotto Number Choice Element " + name);
            }

            // These message names must match the Unsubscribe calls in DisposeSelf.
            Subscriber.Instance.Subscribe("ticket_state_update_wild", HandleTicketStateUpdateWild);
            Subscriber.Instance.Subscribe("ticket_state_update_normal", HandleTicketStateUpdateNormal);

            SetState();
        }

        public void StartAnimateCardFlip()
        {
            // Every look and particle effect is turned off so only the flip animation shows while
            // it plays.
            WinSP.SetActive( false );
            WildSP.SetActive( false );
            BoostedSP.SetActive( false );
            NormalSP.SetActive( false );
            WinInOrderSP.SetActive( false );
            WinTokenSP.SetActive( false );

            WinInOrderBubbleParticles.Stop();
            WinInOrderStarParticles.Stop();
            WinTokenBubbleParticles.Stop();

            CardFlip.gameObject.SetActive( true );
            CardFlip.Play();
        }

        public void StopAnimateCardFlip( float _delay )
        {
            // Cancelling first means only the latest delay takes effect: calling with 1 s and then
            // 0.5 s stops the flip once, 0.5 s after the second call.
            m_UpdateHandle.CancelCall( m_CardFlipDelayID );
            m_CardFlipDelayID = m_UpdateHandle.CallLaterSeconds( _delay, ActualStopAnimateCardFlip );
        }

        private void ActualStopAnimateCardFlip()
        {
            CardFlip.Stop();
            CardFlip.gameObject.SetActive( false );
            SetState();

            OnCardFlipAnimateCompleted.Dispatch(this);
        }

        public void Reset()
        {
            // Boosted is left unchanged, so a boosted card stays boosted after a reset.
            m_IsCollection = false;
            m_IsTokenBall = false;
            m_IsWild = false;
            m_IsWin = false;
            m_IsWinInOrder = false;
            m_HasShownWinInOrderParticles = false;
            SetState();
        }

        private void SetState()
        {
            WinSP.SetActive( false );
            WildSP.SetActive( false );
            BoostedSP.SetActive( false );
            WinInOrderSP.SetActive( false );
            NormalSP.SetActive( false );
            WinTokenSP.SetActive( false );

            m_PreviousActiveNormalIsBoost = false;

            // Win priority is wild when the wild look is on, then boosted when it is off, then
            // token, then in order, then plain win. Example: a wild, boosted win before any wild
            // message skips wild and shows boosted, while a wild, unboosted, in-order win shows
            // the in-order look.
            if( m_IsWin )
            {
                if( m_IsWild && m_ShouldShowWild )
                {
                    m_PreviousActiveState = WildSP;
                }
                else if( m_IsBoosted && !m_ShouldShowWild )
                {
                    m_PreviousActiveState = BoostedSP;
                    m_PreviousActiveNormalIsBoost = true;
                }
                else
                {
                    if( m_IsTokenBall )
                    {
                        m_PreviousActiveState = WinTokenSP;
                    }
                    else if( m_IsWinInOrder )
                    {
                        m_PreviousActiveState = WinInOrderSP;
                    }
                    else
                    {
                        m_PreviousActiveState = WinSP;
                    }
                    m_PreviousActiveNormalIsBoost = false;
                }
            }
            else
            {
                // A losing card shows only the boosted or normal look; the wild, token and
                // in-order flags are ignored here.
                if( m_IsBoosted )
                {
                    m_PreviousActiveState = BoostedSP;
                    m_PreviousActiveNormalIsBoost = true;
                }
                else
                {
                    m_PreviousActiveState = NormalSP;
                }
            }

            m_PreviousActiveState.SetActive( true );
        }

        private void HandleTicketStateUpdateWild()
        {
            m_ShouldShowWild = true;

            // Only wild cards change; the others keep whatever look they have.
            if( m_IsWild )
            {
                m_PreviousActiveState.SetActive( false );
                WildSP.SetActive( true );
                m_PreviousActiveState = WildSP;
            }
        }

        private void HandleTicketStateUpdateNormal()
        {
            m_ShouldShowWild = false;
            // Keeps the old look so it can be hidden once at the end, and only if a different look
            // was chosen.
            var prev = m_PreviousActiveState;
            if( m_IsWin )
            {
                // The boosted look is chosen only when it is not already shown, so a second normal
                // message on a boosted win falls through to the win looks and boosted wins
                // alternate with each message.
                if( m_IsBoosted && !m_PreviousActiveNormalIsBoost )
                {
                    BoostedSP.SetActive( true );
                    m_PreviousActiveState = BoostedSP;
                    m_PreviousActiveNormalIsBoost = true;
                }
                else
                {
                    if( m_IsWinInOrder )
                    {
                        // An in-order token win alternates the same way: the token look if it is
                        // not already shown, otherwise the in-order look.
                        if( m_IsTokenBall && (m_PreviousActiveState != WinTokenSP) )
                        {
                            WinTokenSP.SetActive( true );
                            if( !WinTokenBubbleParticles.isPlaying )
                            {
                                WinTokenBubbleParticles.Play();    
                            }
                            m_PreviousActiveState = WinTokenSP;
                        }
                        else
                        {
                            WinInOrderSP.SetActive( true );
                            if( !WinInOrderBubbleParticles.isPlaying )
                            {
                                WinInOrderBubbleParticles.Play();    
                            }
                            // Star particles play once per card until Reset clears the flag, while
                            // the bubble particles are restarted whenever they have stopped.
                            if( !m_HasShownWinInOrderParticles )
                            {
                                m_HasShownWinInOrderParticles = true;
                                WinInOrderStarParticles.Play();
                            }
                            m_PreviousActiveState = WinInOrderSP;
                        }
                    }
                    else if( m_IsTokenBall )
                    {
                        WinTokenSP.SetActive( true );
                        if( !WinTokenBubbleParticles.isPlaying )
                        {
                            WinTokenBubbleParticles.Play();    
                        }
                        m_PreviousActiveState = WinTokenSP;
                    }
                    else
                    {
                        WinSP.SetActive( true );
                        m_PreviousActiveState = WinSP;
                    }

                    m_PreviousActiveNormalIsBoost = false;
                }
            }
            else
            {
                if( m_IsBoosted )
                {
                    BoostedSP.SetActive( true );
                    m_PreviousActiveState = BoostedSP;
                    m_PreviousActiveNormalIsBoost = true;
                }
                else
                {
                    NormalSP.SetActive( true );
                    m_PreviousActiveState = NormalSP;
                    m_PreviousActiveNormalIsBoost = false;
                }
            }

            // Skipped when the same look was chosen again, since hiding it would leave no look
            // active.
            if( prev != m_PreviousActiveState )
            {
                prev.SetActive( false );
            }
        }

        protected override void DisposeSelf()
        {
            // Removes the same handlers that Awake added so the subscriber stops calling into this
            // card after disposal.
            Subscriber.Instance.Unsubscribe("ticket_state_update_wild", HandleTicketStateUpdateWild);
            Subscriber.Instance.Unsubscribe("ticket_state_update_normal", HandleTicketStateUpdateNormal);

            if ( m_UpdateHandle != null )
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }
            OnCardFlipAnimateCompleted = null;
            CardFlip.Stop();
            base.DisposeSelf();
        }
    }
}
