/*
 * One paytable row with two write-only text properties: OddTxt sets the odds label and
 * OddPaymentTxt sets the payout label. Neither value is stored, so nothing can be read back.
 */
using Altetia.Core;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Odd cell
    /// </summary>
    public class OddsCell : KMonoBehaviour
    {
        // Label
        [HeaderAttribute("TextMeshPros")]
        [SerializeField] TextMeshPro oddLbl;
        [SerializeField] TextMeshPro oddPaymentLbl;

        public string OddTxt
        {
            set
            {
                oddLbl.text = value;
            }
        }

        public string OddPaymentTxt
        {
            set
            {
                oddPaymentLbl.text = value;
            }
        }
    }
}
