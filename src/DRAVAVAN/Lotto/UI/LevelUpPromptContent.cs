/*
 * Holds the references a level-up prompt controller drives: the modal it slides in and out, its
 * text labels, the OK button, and a blocker whose sprite is faded behind the modal.
 */
using Altetia.AssetManagement;
using Altetia.TK2D.Interaction;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class LevelUpPromptContent : BaseLottoTK2DContent
    {
        [Header("Transforms")]
        [SerializeField]
        public Transform ModalTransform;

        [Header("TextMeshPros")]
        [SerializeField]
        public TextMeshPro Headerlbl;

        [SerializeField]
        public TextMeshPro SubHeaderLbl;

        [SerializeField]
        public TextMeshPro LevelLbl;

        [SerializeField]
        public TextMeshPro ChipsLbl;

        [SerializeField]
        public TextMeshPro EarnedLbl;

        [SerializeField]
        public TextMeshPro OkBtnLbl;

        [Header("Button")]
        [SerializeField]
        public BaseLottoBlastButton OkBtn;

        [Header("Misc")]
        [SerializeField]
        public InteractiveObject Blocker;

        /// <summary>
        /// The controller fades this from transparent to black at 0.85 alpha on show, and back to 0
        /// on close.
        /// </summary>
        [SerializeField]
        public tk2dBaseSprite BlockerSprite;
    }
}
