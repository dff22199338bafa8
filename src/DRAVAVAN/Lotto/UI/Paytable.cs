/*
 * Shows payouts for a bet amount in two paytable sections, in-order and any-order. Setting
 * BetAmount stores it and at once redraws the bet label and every payout, each payout being the
 * bet times an odd from the app's paytable data.
 */
using Altetia.Core;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class Paytable : KMonoBehaviour
    {
        // Label
        [HeaderAttribute("TextMeshPros")]
        [SerializeField] TextMeshPro betAmountLbl;

        [SerializeField]
        [HeaderAttribute("Cells")]
        PaytableCell inOrderPaytable;
        [SerializeField] PaytableCell anyOrderPaytable;

        int betAmount;

        public int BetAmount
        {
            set
            {
                // There is no getter; the value only feeds UpdateOdds.
                betAmount = value;
                UpdateOdds();
            }
        }

        public PaytableCell InOrderPaytable
        {
            get { return inOrderPaytable; }
        }

        public PaytableCell AnyOrderPaytable
        {
            get { return anyOrderPaytable; }
        }

        /// <summary>
        /// Update the odds of both InOrder and AnyOrder
        /// </summary>
        void UpdateOdds()
        {
            betAmountLbl.text = betAmount.ToString();

            OddsCell tempCell;

            // Update InOrder Odds
            int countInOrder = 0;
            // Cells are walked from last to first while the odds index counts up. With 3 cells,
            // bet 10 and odds {5,2,1}, cells 2, 1 and 0 show 50, 20 and 10. The odds data needs at
            // least as many entries as there are cells.
            for (int i = inOrderPaytable.OddsCells.Length - 1; i >= 0; i--)
            {
                tempCell = inOrderPaytable.OddsCells[i];
                tempCell.OddPaymentTxt = (betAmount * AppContent.Instance.AppData.GamePlayBlastMode.PaytableOdd.inOrder[countInOrder]).ToString();
                countInOrder++;
            }

            // Update AnyOrder Odds
            int countAnyOrder = 0;
            // Same reversed pairing for the any-order cells, using the anyOrder odds.
            for (int i = anyOrderPaytable.OddsCells.Length - 1; i >= 0; i--)
            {
                tempCell = anyOrderPaytable.OddsCells[i];
                tempCell.OddPaymentTxt = (betAmount * AppContent.Instance.AppData.GamePlayBlastMode.PaytableOdd.anyOrder[countAnyOrder]).ToString();
                countAnyOrder++;
            }
        }
    }
}
