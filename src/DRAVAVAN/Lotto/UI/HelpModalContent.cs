/*
 * Holds inspector references for the TK2D help modal. These are the pages cycled by the arrow
 * buttons, the transform that slides in and out, and the close and arrow buttons. They also
 * include a blocker whose sprite is faded as a scrim, and paytables that HelpModalController
 * enables per jackpot.
 */
using DRAVAVAN.Lotto.Controls;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class HelpModalContent : BaseLottoTK2DContent
    {
        #region Inspector variables

        [Header("GameObjects")]
        [SerializeField]
        public GameObject[] helpScreenPages;

        [Header("Transforms")]
        [SerializeField]
        public Transform modalTransform;

        [Header("Buttons")]
        [SerializeField]
        public BaseLottoBlastButton closeBtn;

        [SerializeField]
        public BaseLottoBlastButton leftArrowBtn;

        [SerializeField]
        public BaseLottoBlastButton rightArrowBtn;

        [Header("Misc")]
        [SerializeField]
        public Altetia.TK2D.Interaction.InteractiveObject blocker;

        [SerializeField]
        public tk2dBaseSprite blockerSprite;

        /// <summary>
        /// There must be at least as many entries as the theme has jackpots, because the controller
        /// indexes this array by jackpot position.
        /// </summary>
        [SerializeField]
        public Paytable[] paytables;
        #endregion
    }
}
