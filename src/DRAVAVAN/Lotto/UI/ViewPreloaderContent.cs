using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Inspector references for the preloader view. The progress code lights balls 0 to 3, so the
    /// list needs at least four.
    /// </summary>
    public class ViewPreloaderContent : BaseLottoUGUIContent
    {
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Visuals;

        [SerializeField]
        public RectTransform BottomEffects;

        [Header("Ball Elements")]
        [SerializeField]
        public List<PreloaderBallElement> BallElements;

        [Header("TextMeshProUGUIs")]
        [SerializeField]
        public TextMeshProUGUI LoadingLbl;

        [SerializeField]
        public TextMeshProUGUI AboveHeaderLbl;

        [SerializeField]
        public TextMeshProUGUI HeaderLbl;

        [SerializeField]
        public TextMeshProUGUI BelowHeaderLbl;
    }
}
