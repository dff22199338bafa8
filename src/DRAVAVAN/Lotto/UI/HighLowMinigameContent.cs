/*
 * Holds the scene references that HighLowMinigameController reads: the card spawn and flip points,
 * the take-chips label and button, the six pick buttons, the template card, the total ticker and
 * the two earn labels.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class HighLowMinigameContent : BaseLottoTK2DContent
    {
        [Header("Transform")]
        [SerializeField]
        public Transform SpawnPoint;
        [SerializeField]
        public Transform ApexCardFlipPoint;
        [SerializeField]
        public Transform TargetCardFlipPoint;

        [Header("TextMeshPro")]
        [SerializeField]
        public TMPro.TextMeshPro TakeChipsLbl;

        [Header("Buttons")]
        [SerializeField]
        public BaseLottoBlastButton TakeChipsBtn;
        [SerializeField]
        public BaseLottoBlastButton RedBtn;
        [SerializeField]
        public BaseLottoBlastButton BlackBtn;
        [SerializeField]
        public BaseLottoBlastButton HeartBtn;
        [SerializeField]
        public BaseLottoBlastButton SpadeBtn;
        [SerializeField]
        public BaseLottoBlastButton DiamondBtn;
        [SerializeField]
        public BaseLottoBlastButton ClubBtn;

        [Header("Elements")]
        [SerializeField]
        public CardElement ReferenceCard;
        [SerializeField]
        public HighLowTickerElement Ticker;
        /// <summary>
        /// DoubleLbl shows twice the current stake and QuadLbl shows four times it.
        /// </summary>
        [SerializeField]
        public EarnLabelElement DoubleLbl;
        [SerializeField]
        public EarnLabelElement QuadLbl;
    }
}
