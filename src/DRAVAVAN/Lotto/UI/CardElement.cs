using DG.Tweening;
using Altetia.TK2D.Interaction;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Card Element for Higher Lower mode
    /// </summary>
    public class CardElement : InteractiveObject
    {
        /// <summary>
        /// Only the X scale of InnerCard is squeezed to 0, which makes it look as if it turns about
        /// its vertical axis.
        /// </summary>
        [SerializeField] public Transform InnerCard; // Inner card for flipping
        [SerializeField] public GameObject Front; // Front face of card
        [SerializeField] public GameObject Back; // Back face of card
        [SerializeField] GameObject[] SuitArt; // Suit of the card

        // Events
        public System.EventHandler OnCardFlipComplete;
        public System.EventHandler OnCardFlipShown;

        Vector3 m_ApexPoint; // Designated apex point
        Vector3 m_TargetPoint; // Designated target point

        bool m_IsFlipped; // Flipped marker

        bool m_ReachedApex; // Check if card shoots to its apex point
        bool m_IsSuitSet; // Check if suit if set to the card

        RandomDriftBehaviour m_Drift; // Reference to Random Drift Behaviour for the card float on screen

        /// <summary>
        /// Initialization
        /// </summary>
        public void Initialize()
        {
            // The object must have a RandomDriftBehaviour, or the later enabled calls throw.
            m_Drift = GetComponent<RandomDriftBehaviour>();
            m_Drift.enabled = false;

            Front.SetActive(false);

            for (int i = 0; i < SuitArt.Length; i++)
            {
                SuitArt[i].SetActive(false);
            }
        }

        /// <summary>
        /// Trigger animation to flip the card to target point
        /// </summary>
        public void FlipCard(Vector3 _apexPoint, Vector3 _targetPoint)
        {
            m_ApexPoint = _apexPoint;
            m_TargetPoint = _targetPoint;

            // The flip waits for two things: the card reaching its apex and SetSuit being called.
            // They can come in either order, and CheckForFlip runs after each one.
            m_ReachedApex = false;
            m_IsSuitSet = false;

            // The scale and move run in parallel over 0.4 seconds.
            DOTween.Sequence()
                .Insert(0f, transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.4f))
                .Insert(0f, transform.DOMove(m_ApexPoint, 0.4f))
                .SetEase(Ease.InQuad)
                .OnComplete(OnReachedApex);
        }

        /// <summary>
        /// Reaching apex point
        /// </summary>
        void OnReachedApex()
        {
            AppContent.Instance.AudioManager.Play("LBHILO1.wav");

            m_ReachedApex = true;

            // Set random drift behaviour
            m_Drift.enabled = true;
            // If SetSuit came first, the flip starts here.
            CheckForFlip();
        }

        /// <summary>
        /// Check if able to flip
        /// </summary>
        void CheckForFlip()
        {
            // Check if suit is set and whether reached apex to flip card
            if (m_ReachedApex && m_IsSuitSet)
            {
                // Drift is turned off so it does not fight the flip tween that follows.
                m_Drift.enabled = false;

                InnerCard.DOScale(new Vector3(0f, 1.05f, 1f), 0.5f)
                    .SetEase(Ease.InExpo)
                    .SetDelay(0.1f)
                   .OnComplete(OnFinishFlipCard);
            }
        }

        /// <summary>
        /// Set the new suit and start to slow flip the card
        /// </summary>
        public void SetSuit(int _suitIndex)
        {
            // The index must be inside SuitArt. Suits are only turned off in Initialize, so a
            // second call without Initialize leaves the earlier suit showing.
            SuitArt[_suitIndex].SetActive(true);

            m_IsSuitSet = true;

            // If the apex was reached first, the flip starts here. A second SetSuit after that
            // call would start the flip again.
            CheckForFlip();
        }

        /// <summary>
        /// Finish flipping the card
        /// </summary>
        void OnFinishFlipCard()
        {
            // The faces are swapped while InnerCard is squeezed to zero width, so the swap cannot
            // be seen.
            m_IsFlipped = !m_IsFlipped;
            Front.SetActive(m_IsFlipped);
            Back.SetActive(!m_IsFlipped);

           // Raised mid-flip, as soon as the new face is showing, before the card settles.
           OnCardFlipShown.Dispatch(this);

            DOTween.Sequence()
                .Insert(0f, InnerCard.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutExpo))
                .Insert(0f, transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutQuad))
                .Insert(0f, transform.DOMove(m_TargetPoint, 0.5f).SetEase(Ease.OutQuad))
                .OnComplete(OnFlipComplete);
        }

        /// <summary>
        /// Flip complete
        /// </summary>
        void OnFlipComplete()
        {
            OnCardFlipComplete.Dispatch(this);
        }

        protected override void DisposeSelf()
        {
            m_Drift = null;

            OnCardFlipComplete = null;
            OnCardFlipShown = null;

            // The tweens are killed by target, so a pending callback cannot run on a disposed
            // card.
            DOTween.Kill(InnerCard);
            DOTween.Kill(transform);

            base.DisposeSelf();
        }
    }
}
