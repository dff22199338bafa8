/*
 * Holds the winners modal prefab's inspector-assigned references, which WinnersModalController
 * fetches after loading and drives. Each tab pairs a button, a root GameObject toggled on
 * selection, a scroll container filled with winner cells, and a notification icon with a label
 * showing the count of new entries.
 */
using DRAVAVAN.Lotto.Data;
using Altetia.AssetManagement;
using Altetia.TK2D.Interaction;
using Altetia.TK2D.UIControl;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class WinnersModalContent : BaseLottoTK2DContent
    {
        //////////////////////////////////////////////////
        #region Vars
        //GameObjects
        [Header("GameObjects")]
        [SerializeField] public GameObject RecentWinnersNotificationIcon;
        [SerializeField] public GameObject BigWinnersNotificationIcon;
        [SerializeField] public GameObject RecentWinnersTabGO;
        [SerializeField] public GameObject BigWinnersTabGO;
        /// <summary>
        /// A single empty-state object shared by both tabs; the controller sets its active state
        /// each time a tab is shown.
        /// </summary>
        [SerializeField] public GameObject keepPlayingGO;

        //Transforms
        [Header("Transforms")]
        [SerializeField] public Transform ModalTransform;

        //TextMeshPros
        [Header("TextMeshPros")]
        [SerializeField] public TextMeshPro RecentWinnersNotificationLbl;
        [SerializeField] public TextMeshPro BigWinnersNotificationLbl;

        //Buttons
        [Header("Buttons")]
        [SerializeField] public BaseLottoBlastButton CloseBtn;

        //Misc
        [Header("Misc")]
        [SerializeField] public InteractiveObject Blocker;
        [SerializeField] public InteractiveObject RecentWinnersTabBtn;
        [SerializeField] public InteractiveObject BigWinnersTabBtn;
        [SerializeField] public KScrollableContainer RecentWinnersContainer;
        [SerializeField] public KScrollableContainer BigWinnersContainer;
        [SerializeField] public tk2dBaseSprite BlockerSprite;
        /// <summary>
        /// The controller resets its height to the screen extent height plus 5 and keeps its
        /// current width.
        /// </summary>
        [SerializeField] public tk2dUIMask m_topScrollingMask;
        #endregion
    }

}
