/*
 * Drives the DOTween animations of a main-menu scratch-card panel. Init must run first: it records
 * each card's resting position, then moves the cards 500 units down and rotates them 90 degrees so
 * StartIntro can tween them back. StartIntro and EnabledFan each clear running tweens through
 * KillAll, build a timed Sequence and start the repeating card pulse. The pulse chains short scale
 * sequences on both containers until those tweens are killed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.UI
{
    [System.Serializable]
    public class ViewMainMenuScratchCardTransitionManager
    {
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform EnabledContainer;
        [SerializeField]
        public RectTransform CardContainer;
        [SerializeField]
        public RectTransform UnlockedContainer;
        [SerializeField]
        public RectTransform DisabledContainer;

        [Header("Images")]
        [SerializeField]
        public Image EnabledGlow;

        [SerializeField]
        [Header("Scratch Cards")]
        public List<RectTransform> Cards;

        [SerializeField]
        [Header("Particles")]
        public ParticleSystem CardParticles;

        /// <summary>
        /// Resting positions captured by Init, indexed like Cards; StartIntro reads entry i for
        /// card i, so it depends on Init having run.
        /// </summary>
        private List<Vector2> m_CardPositions = new List<Vector2>();

        public void Init()
        {
            this.SetActive(true);

            // Starts 100 units low; StartIntro slides it to y 0 at the 2 s mark.
            UnlockedContainer.anchoredPosition += new Vector2(0, -100f);
            EnabledGlow.color = new Color(1f, 1f, 1f, 0f);

            for (int i = 0; i < Cards.Count; i++)
            {
                m_CardPositions.Add(Cards[i].anchoredPosition);
                Cards[i].anchoredPosition += new Vector2(0f, -500f);
                Cards[i].localEulerAngles = new Vector3(0f, 0f, 90f);
            }
        }

        /// <summary>
        /// True shows the glow and unlocked panel and hides the disabled panel; false does the
        /// reverse.
        /// </summary>
        public void SetActive(bool active)
        {
            EnabledGlow.gameObject.SetActive(active);
            UnlockedContainer.gameObject.SetActive(active);
            DisabledContainer.gameObject.SetActive(!active);
        }

        public void HideDisabledContainer()
        {
            DisabledContainer.gameObject.SetActive(false);
        }

        public Sequence StartIntro()
        {
            KillAll();

            Sequence seq = DOTween.Sequence();

            for (int i = 0; i < Cards.Count; i++)
            {
                // Cards are staggered by 0.15 s: with three cards they start at 1.0, 1.15 and 1.3
                // s and, lasting 0.5 s, land by 1.8 s, ahead of the panel and glow at 2 s.
                seq.Insert(1f + (i * 0.15f), Cards[i].DOAnchorPos(m_CardPositions[i], 0.5f).SetEase(Ease.OutQuad));
                seq.Insert(1f + (i * 0.15f), Cards[i].DOLocalRotate(Vector3.zero, 0.5f).SetEase(Ease.OutQuad));
            }

            seq.Insert(2f, UnlockedContainer.DOAnchorPosY(0f, 0.5f).SetEase(Ease.OutQuad));

            seq.Insert(2f, EnabledGlow.DOFade(1f, 0.5f));

            seq.InsertCallback(2.1f, PlayParticles);
            // Called outside the sequence, so the first pulse comes 5 s after this call, not after
            // sequence playback.
            CardPulse(5f);

            return seq;
        }

        public Sequence StartOutro()
        {
            Sequence seq = DOTween.Sequence();

            return seq;
        }

        public Sequence EnabledFan()
        {
            KillAll();

            Sequence seq = DOTween.Sequence();

            seq.InsertCallback(0f, HideDisabledContainer);

            seq.Insert(0f, CardContainer.DOScale(1.15f, 0.25f));
            seq.Insert(0.25f, CardContainer.DOScale(1f, 0.25f).SetEase(Ease.InQuad));

            for (int i = 0; i < Cards.Count; i++)
            {
                Vector3 cardInitialRotation = new Vector3(0f, 0f, 0f);

                // Only the first three cards get a tilt of -15, -5 and 15 degrees; any further
                // card stays at 0.
                if (i == 0)
                    cardInitialRotation.z = -15f;
                else if (i == 1)
                    cardInitialRotation.z = -5f;
                else if (i == 2)
                    cardInitialRotation.z = 15f;

                seq.Insert(0f, Cards[i].DOLocalRotate(cardInitialRotation, 0.25f));
                seq.Insert(0.25f, Cards[i].DOLocalRotate(Vector3.zero, 0.25f).SetEase(Ease.InQuad));
            }

            seq.InsertCallback(0.5f, PlayParticles);

            seq.InsertCallback(0.5f, () =>
            {
                CardPulse(5f);
            });

            seq.InsertCallback(0.5f, () =>
            {
                SetActive(true);
            });

            return seq;
        }

        /// <summary>
        /// Plays 1.05, 1, 1.05, 1 in turn, each over 0.1 s, then calls itself with a 10 s delay, so
        /// it repeats until its tweens are killed.
        /// </summary>
        public void CardPulse(float delay)
        {
            DOPulse(1.05f).SetDelay(delay).OnComplete(() =>
               {

                   DOPulse(1f).OnComplete(() =>
                   {
                       DOPulse(1.05f).OnComplete(() =>
                       {
                           DOPulse(1f).OnComplete(() =>
                           {
                               CardPulse(10f);
                           });
                       });
                   });
               });
        }

        private Sequence DOPulse(float scale)
        {
            // Targeting CardContainer lets CardContainer.DOKill in KillAll stop pulse sequences
            // too, which ends the CardPulse chain because killed tweens skip OnComplete.
            Sequence seq = DOTween.Sequence().SetTarget(CardContainer);

            seq.Insert(0f, CardContainer.DOScale(scale, 0.1f).SetEase(Ease.Linear));
            seq.Insert(0f, EnabledContainer.DOScale(scale, 0.1f).SetEase(Ease.Linear));

            return seq;
        }

        public void PlayParticles()
        {
            CardParticles.Play();
        }

        public void StopParticles()
        {
            CardParticles.Stop();
        }

        /// <summary>
        /// Kills tweens on the containers, glow and cards without completing them, so values stay
        /// wherever the tweens left them.
        /// </summary>
        public void KillAll()
        {
            EnabledContainer.DOKill();
            CardContainer.DOKill();
            UnlockedContainer.DOKill();

            EnabledGlow.DOKill();

            for (int i = 0; i < Cards.Count; i++)
            {
                Cards[i].DOKill();
            }
        }
    }
}
