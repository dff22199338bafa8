/*
 * Places one winning-number label under the given parent, resetting local scale, position and
 * sizeDelta after reparenting, and sets its text; LottoCardElement clones it once per winning
 * number.
 */
using Altetia.Core;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI {
    public class LottoCardNumberElement : KMonoBehaviour {
        #region TYPE VARIABLES

        [SerializeField] TextMeshProUGUI Number = null;
        #endregion // END TYPE VARIABLES

        #region INIT
        public void Init(string number, Transform parent) {
            transform.SetParent(parent);
            transform.localScale = Vector3.one;
            transform.localPosition = Vector3.zero;
            GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            Number.text = number;
        }
        #endregion // END INIT
    }
}
