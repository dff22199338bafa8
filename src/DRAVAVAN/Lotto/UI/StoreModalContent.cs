/*
 * Holds the store modal prefab's inspector-assigned references, which StoreModalController fetches
 * with GetContent after the prefab loads. The controller moves the modal transform, fades the
 * blocker sprite, listens to the close button and shows the incentivized page inside the scroll
 * container. The class itself holds no logic.
 */
using DRAVAVAN.Lotto.Data;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.TK2D.UIControl;
using Altetia.TK2D.Interaction;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class StoreModalContent : BaseLottoTK2DContent
    {
        //////////////////////////////////////////////////
        #region Vars
        //Transforms
        [Header("Transforms")]
        [SerializeField] public Transform ModalTransform;

        //Buttons
        [Header("Buttons")]
        [SerializeField] public BaseLottoBlastButton CloseBtn;

        //Pages
        [Header("Pages")]
        [SerializeField] public IncentivizedPage IncentivizedPage;

        //Misc
        [Header("Misc")]
        [SerializeField] public InteractiveObject Blocker;
        [SerializeField] public tk2dBaseSprite BlockerSprite;
        [SerializeField] public KScrollableContainer ContentContainer;

        #endregion
    }

}
