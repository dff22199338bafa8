/*
 * Holds the inspector-wired references for a two-tab friends modal: one tab for incoming gifts and
 * one for sending gifts to friends, plus its buttons, labels, scroll containers and a mask. It has
 * no behaviour of its own; FriendsModalController reads these fields to switch tabs, fill the
 * containers and bind button handlers.
 */
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.UI;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class FriendsModalContent : BaseLottoTK2DContent
    {
        #region Inspector
        [Header("GameObjects")]
        [SerializeField] public GameObject indexTabGO;
        [SerializeField] public GameObject friendsTabGO;
        [SerializeField] public GameObject giftNotificationBadgeGO;
        [SerializeField] public GameObject fbConnectGO;
        [Header("Transforms")]
        [SerializeField] public Transform modalTransform;
        [Header("TextMeshPros")]
        [SerializeField] public TextMeshPro giftNotificationLabel;
        [SerializeField] public TextMeshPro emptyListLbl;
        [Header("Buttons")]
        [SerializeField] public BaseLottoBlastButton closeBtn;
        [SerializeField] public BaseLottoBlastButton checkAllBtn;
        [SerializeField] public BaseLottoBlastButton acceptBtn;
        [SerializeField] public BaseLottoBlastButton connectToFacebookBtn;
        [Header("Misc")]
        [SerializeField] public InteractiveObject blocker;
        [SerializeField] public InteractiveObject inboxTabBtn;
        [SerializeField] public InteractiveObject friendsTabBtn;
        [SerializeField] public Altetia.TK2D.UIControl.KScrollableContainer inboxContainer;
        [SerializeField] public Altetia.TK2D.UIControl.KScrollableContainer friendsContrainer;
        [SerializeField] public tk2dBaseSprite blockerSprite;
        /// <summary>
        /// Its height is set by the controller to the camera's screen height plus 5, keeping the
        /// width.
        /// </summary>
        [SerializeField] public tk2dUIMask m_topScrollingMask;
        #endregion
        
    }
}
