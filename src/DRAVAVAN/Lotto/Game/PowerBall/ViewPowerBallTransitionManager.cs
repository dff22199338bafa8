/*
 * Builds the power-ball intro as a DOTween Sequence, attaches a completion handler and returns the
 * sequence so the caller can control or chain it. The class is marked Serializable so it can sit
 * as an inspector field inside the content component.
 */
using System;

using DG.Tweening;

using Altetia.Core;
using Altetia.UGUI.Controls;

using DRAVAVAN.Lotto.UI;

using TMPro;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
    [Serializable]
    public class ViewPowerBallTransitionManager
    {
        public Sequence StartIntro()
        {
            float fadeInDuration = 0.7f;
            float fadeOutDelay = 0f;
            float fadeOutDuration = 0.5f;

            Sequence introSequence = DOTween.Sequence();

            fadeOutDelay += 3f;

            // The completion callback is attached before the sequence is returned, so the handler
            // is in place whatever the caller does with it.
            introSequence.OnComplete(HandleIntroSequenceOnComplete);

            return introSequence;
        }

        void HandleIntroSequenceOnComplete()
        {
        }
    }
}
