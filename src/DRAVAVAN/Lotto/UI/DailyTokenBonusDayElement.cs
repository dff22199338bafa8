/*
 * Drives one day tile of a daily token bonus strip. Init puts the tile in its upcoming look, and
 * Animate later moves it to the current or completed look with DOTween. Init must run before
 * Animate, because Animate neither re-enables NextImg nor sets the award text. The upcoming image
 * stays visible underneath until the current or completed fill tween finishes, and only then is
 * hidden.
 */
using DG.Tweening;
using Altetia.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI {
    public class DailyTokenBonusDayElement : KMonoBehaviour {
        #region TYPE VARIABLES
        /// <summary>
        /// Scaled in a short pulse when the tile becomes the current day.
        /// </summary>
        [Header("RectTransforms")]
        [SerializeField] RectTransform Content = null;

        [Header("Image")]
        [SerializeField] Image CurrentImg = null;
        [SerializeField] Image NextImg = null;
        [SerializeField] Image CompletedImg = null;
        [SerializeField] Image CheckMarkImg = null;

        [Header ("TextMeshProUGUIs")]
        [SerializeField] TextMeshProUGUI DayLbl = null;
        [SerializeField] TextMeshProUGUI DayNumberLbl = null;
        [SerializeField] TextMeshProUGUI TokensLbl = null;
        [SerializeField] TextMeshProUGUI AwardAmountLbl = null;

        [Header("Colors")]
        [SerializeField] Color NextColor = new Color();
        [SerializeField] Color CurrentColor = new Color();
        [SerializeField] Color CurrentTokenColor = new Color();
        [SerializeField] Color CompleteColor = new Color();
        #endregion // END TYPE VARIABLES

        #region INIT
        /// <summary>
        /// Resets the tile to the upcoming state: only NextImg shows, every label uses NextColor,
        /// and awardAmount is shown as given, without formatting.
        /// </summary>
        public void Init (string awardAmount) {
            NextImg.enabled = true;
            CurrentImg.enabled = false;
            CompletedImg.enabled = false;
            CheckMarkImg.enabled = false;

            AwardAmountLbl.text = awardAmount;

            // DayLbl may be left unassigned, so it is null-checked here and in Animate; the other
            // fields are used without checks.
            if (DayLbl != null) {
                DayLbl.color = NextColor;
            }

            DayNumberLbl.color = NextColor;
            TokensLbl.color = NextColor;
            AwardAmountLbl.color = NextColor;
        }
        #endregion // END INIT

        #region ANIMATIONS
        /// <summary>
        /// isComplete takes precedence over isCurrent. With both false, the overlay images are only
        /// hidden and the labels reset, and nothing is tweened. delay postpones only the fill
        /// tween, so callers can stagger tiles; for example, delays of 0, 0.1 and 0.2 make three
        /// tiles fill in order.
        /// </summary>
        public void Animate(float delay, bool isCurrent, bool isComplete) {
            CurrentImg.enabled = isCurrent;
            CompletedImg.enabled = isComplete;
            CheckMarkImg.enabled = isComplete;

            if(DayLbl != null) {
                DayLbl.color = NextColor;
            }

            DayNumberLbl.color = NextColor;
            AwardAmountLbl.color = NextColor;
            TokensLbl.color = NextColor;

            // Completed: the fill runs from 0 to 1 over 0.5 s after delay. Then NextImg is hidden,
            // the check mark grows from scale 0 to 1 over 0.5 s after a further 0.2 s with an
            // OutBack overshoot, and the labels switch to CompleteColor.
            if (isComplete) {
                CompletedImg.fillAmount = 0;
                CheckMarkImg.transform.localScale = Vector3.zero;

                CompletedImg.DOFillAmount(1f, 0.5f).SetDelay(delay).OnComplete(delegate
                {
                    NextImg.enabled = false;

                    CheckMarkImg.rectTransform.DOScale(1f, 0.5f).SetDelay(0.2f).SetEase(Ease.OutBack);

                    if (DayLbl != null) {
                        DayLbl.color = CompleteColor;
                    }

                    DayNumberLbl.color = CompleteColor;
                    AwardAmountLbl.color = CompleteColor;
                    TokensLbl.color = CompleteColor;
                });
            }
            else if (isCurrent) {
                // Current: after the 0.5 s fill, the content scales to 1.15 and back to 1, taking
                // 0.1 s each way. The award and token labels take CurrentTokenColor, while the day
                // labels take CurrentColor.
                CurrentImg.fillAmount = 0;

                CurrentImg.DOFillAmount(1f, 0.5f).SetDelay(delay).OnComplete(delegate
                {
                    NextImg.enabled = false;

                    Content.DOScale(1.15f, 0.1f).SetEase(Ease.Linear).OnComplete(delegate
                    {
                        Content.DOScale(1f, 0.1f).SetEase(Ease.Linear);
                    });

                    if (DayLbl != null) {
                        DayLbl.color = CurrentColor;
                    }

                    DayNumberLbl.color = CurrentColor;
                    AwardAmountLbl.color = CurrentTokenColor;
                    TokensLbl.color = CurrentTokenColor;
                });
            }
        }
        #endregion // END ANIMATIONS

        #region BASE METHODS
        /// <summary>
        /// Stops any running tweens on the completed fill image and the check mark before base
        /// disposal.
        /// </summary>
        protected override void DisposeSelf () {
            CompletedImg.DOKill();
            CheckMarkImg.rectTransform.DOKill();
            base.DisposeSelf();
        }
        #endregion // END BASE METHODS
    }
}
