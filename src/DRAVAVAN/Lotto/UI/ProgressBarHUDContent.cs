/*
 * Holds the progress bar HUD's inspector references: the sliding bar and submission panels, the
 * blue and pink fillers, and the bonus, VIP and blank elements that the controller clones under
 * ElementParent for each data item.
 */
namespace DRAVAVAN.Lotto.UI
{
    using UnityEngine;
    using TMPro;

    public class ProgressBarHUDContent : BaseLottoUGUIContent
    {
        #region Inspector
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Visuals;

        [SerializeField]
        public RectTransform ElementParent;

        [SerializeField]
        public RectTransform SubmissionVisuals;

        [Header("Fillers")]
        [SerializeField]
        public ProgressBarFiller BlueFiller;

        [SerializeField]
        public ProgressBarFiller PinkFiller;

        [Header("Copy Elements")]
        [SerializeField]
        public ProgressBarBonusElement BonusElement;

        [SerializeField]
        public ProgressBarVIPElement VIPElement;

        [SerializeField]
        public ProgressBarBlankElement BlankElement;

        [Header("Text Mesh Pro")]
        [SerializeField]
        public TextMeshProUGUI SubmissionLbl;
        #endregion
    }
}
