/*
 * Holds the inspector-assigned references for the TK2D main HUD: icon transforms whose world
 * positions the controller publishes, chip, token and level labels, the store, redeem and menu
 * buttons, and the profile button. It has no logic of its own.
 */
using Altetia.TK2D;
using Altetia.TK2D.Interaction;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MainHUDContent : BaseLottoTK2DContent
    {
        [Header("Transforms")]
        [SerializeField] public Transform ChipsIconTransform;
        [SerializeField] public Transform TokensIconTransform;
        /// <summary>
        /// Only its z position is read, as the depth for view-specific buttons.
        /// </summary>
        [SerializeField] public Transform ViewSpecificZDepthTransform;

        [Header("TextMeshPro")]
        [SerializeField] public TextMeshPro LevelLbl;
        [SerializeField] public TextMeshPro TokensTitleLbl;
        [SerializeField] public TextMeshPro TokensLbl;
        [SerializeField] public TextMeshPro RedeemTokensLbl;
        [SerializeField] public TextMeshPro ChipsTitleLbl;
        [SerializeField] public TextMeshPro ChipsLbl;

        [Header("Buttons")]
        [SerializeField] public BaseLottoBlastButton GetMoreChipsBtn;
        [SerializeField] public BaseLottoBlastButton RedeemTokensBtn;
        [SerializeField] public BaseLottoBlastButton MenuButton;

        [Header("Profile Button")]
        [SerializeField] public ProfileButton ProfileBtn;
    }
}
