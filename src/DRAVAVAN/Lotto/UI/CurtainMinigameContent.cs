/*
 * Holds the inspector-assigned scene references for the curtain minigame screen: transforms for
 * the modal, the star burst, the amount animation and the curtain positions, plus text labels,
 * sprites, buttons, two interactive areas, a particle system and the curtain move time. It
 * declares no behaviour of its own.
 */
using UnityEngine;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
    public class CurtainMinigameContent : BaseLottoTK2DContent
    {
        [Header("Transforms")]
        [SerializeField]
        public Transform ModalTransform;
        [SerializeField]
        public Transform StarBurst;
        [SerializeField]
        public Transform AmountAnim;

        /// <summary>
        /// Three curtain positions: one start point and separate end points for the right and the
        /// left curtain.
        /// </summary>
        [SerializeField]
        public Transform CurtainStartTransform;
        [SerializeField]
        public Transform CurtainEndRightTransform;
        [SerializeField]
        public Transform CurtainEndLeftTransform;
        [SerializeField]
        public Transform CurtainLeft;
        [SerializeField]
        public Transform CurtainRight;

        [Header("GameObjects")]
        [SerializeField]
        public GameObject IWEIcon;

        [Header("TextMeshPro")]
        [SerializeField]
        public TextMeshPro PullBackLbl;
        [SerializeField]
        public TextMeshPro HeaderLbl;
        [SerializeField]
        public TextMeshPro SubHeaderLbl;
        [SerializeField]
        public TextMeshPro AmountLbl;
        [SerializeField]
        public TextMeshPro ClaimLbl;
        [SerializeField]
        public TextMeshPro ContinueLbl;

        [SerializeField]
        public TextMeshPro DisclaimerLbl;

        [SerializeField]
        public TextMeshPro RulesLbl;
        [SerializeField]
        public TextMeshPro FactsLbl;

        [Header("TK2D Sprites")]
        [SerializeField]
        public tk2dBaseSprite BlockerSprite;
        [SerializeField]
        public tk2dBaseSprite AmountChipIcon;

        [Header("Buttons")]
        [SerializeField]
        public BaseLottoBlastButton ClaimBtn;
        [SerializeField]
        public BaseLottoBlastButton rulesBtn;
        [SerializeField]
        public BaseLottoBlastButton factsBtn;
        [SerializeField]
        public BaseLottoBlastButton ContinueBtn;

        [Header("Interactive Objects")]
        [SerializeField]
        public Altetia.TK2D.Interaction.InteractiveObject Blocker;
        [SerializeField]
        public Altetia.TK2D.Interaction.InteractiveObject SwipeInteractionArea;

        [Header("Particles")]
        [SerializeField]
        public ParticleSystem StarParticles;
        /// <summary>
        /// Defaults to 0.6, but because it is serialized, a value stored on the prefab or in the
        /// scene replaces it.
        /// </summary>
        [SerializeField]
        public float CURTAIN_MOVE_TIME = 0.6f;
    }
}
