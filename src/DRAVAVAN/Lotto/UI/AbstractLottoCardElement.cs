/*
 * Declares an empty abstract KMonoBehaviour base; LottoCardElement derives from it.
 */
using Altetia.Core;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI {
    public abstract class AbstractLottoCardElement : KMonoBehaviour {
    }
}
