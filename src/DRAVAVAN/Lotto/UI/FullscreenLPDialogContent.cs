/*
 * Holds the inspector-assigned close and CTA buttons, the CTA raw image and the blocker image that
 * FullscreenLPDialogController reads after its prefab loads.
 */
namespace DRAVAVAN.Lotto.UI
{
    using Altetia.UGUI.Controls;
    using DRAVAVAN.Lotto.Controls;
    using UnityEngine;
    using UnityEngine.UI;

    public class FullscreenLPDialogContent : BaseLottoUGUIContent
    {
        [Header("Buttons")]
        [SerializeField]
        public BaseLottoUGUIButton CloseBtn;

        [SerializeField]
        public BaseLottoUGUIButton CTABtn;

        [SerializeField]
        [Header("Images")]
        public RawImage CTAImage;

        [SerializeField]
        public Image BlockerImage;
    }
}
