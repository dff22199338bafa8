/*
 * Scene references for the UGUI disclaimer bar: the animated visuals, the background that is sized
 * to the text, and the TextMeshProUGUI label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
    public class DisclaimerBarUGUIContent : BaseLottoUGUIContent
    {
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Visuals = null;

        [SerializeField]
        public RectTransform Background = null;

        [Header("TextMeshProUGUIs")]
        [SerializeField]
        public TMPro.TextMeshProUGUI DisclaimerLbl = null;
    }
}
