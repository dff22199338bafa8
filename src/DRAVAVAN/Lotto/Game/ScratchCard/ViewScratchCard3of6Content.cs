/*
 * Adds the 3-of-6 card's own view parts to the shared scratch-card content: a themed title, the
 * grid holding the number cells and the hidden cell template.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using TMPro;
    using DG.Tweening;
    using Altetia.Util;
    using UnityEngine;
    using UnityEngine.UI;

    public class ViewScratchCard3of6Content : ViewScratchCardContent
    {
        [Header("Theme-ables")]
        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public TextMeshProUGUI TitleTxt;

        [Header( "Number Sets" )]
        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public GridLayoutGroup MatchNumbersContainer;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public ScratchCardNumber MatchNumberTemplate;

        /// <summary>
        /// Punches each cell's scale in list order, starting 0.1 s apart, and swaps its value label
        /// to the match material as its punch begins. With the 0.2 s delay, three cells finish at
        /// 0.2 + 0.2 + 0.4 = 0.8 s.
        /// </summary>
        public Sequence ShowMatch(List<ScratchCardNumber> matches)
        {
            Vector3 scale = Vector3.one * 1.05f;
            float duration = 0.4f;
            int vibrato = 5;
            float elasticity = 0.5f;

            var sequence = DOTween.Sequence();
            var time = 0f;
            matches.ForEach((ScratchCardNumber match) =>
            {
                sequence.Insert(time, match.rectTransform.DOPunchScale(scale, duration, vibrato, elasticity));
                sequence.InsertCallback(time, () => match.PrizeValueTxt.fontSharedMaterial = PrizeNumberMatchLabelMaterial);
                time += 0.1f;
            });

            sequence.SetDelay(0.2f);

            return sequence;
        }
    }
}
