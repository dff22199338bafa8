/*
 * Holds the loader's inspector references: the visual root, the TK2DBlocker and background shown
 * with it, the animated ball elements, and the label that shows the message and the percentage.
 */
namespace DRAVAVAN.Lotto.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using UnityEngine.UI;
    using TMPro;

    public class GenericLoaderContent : BaseLottoUGUIContent
    {
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Loader;

        [SerializeField]
        public RectTransform Visuals;

        [SerializeField]
        public RectTransform TK2DBlocker;

        [Header("Ball Elements")]
        [SerializeField]
        public List<PreloaderBallElement> BallElements;

        [SerializeField]
        [Header("Images")]
        public Image Background;

        [SerializeField]
        [Header("TextMeshProUGUIs")]
        public TextMeshProUGUI LoadingLabel;
    }
}
