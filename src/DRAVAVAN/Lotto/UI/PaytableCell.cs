/*
 * Groups the OddsCell rows of one paytable section and exposes them through a getter-only
 * OddsCells property for Paytable to fill.
 */
using Altetia.Core;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    // Paytable Cell
    public class PaytableCell : KMonoBehaviour
    {
        // Reward Odds info
        [SerializeField] OddsCell[] oddsCells;

        // Properties ---------------------------

        public OddsCell[] OddsCells
        {
            get { return oddsCells; }
        }
    }
}
