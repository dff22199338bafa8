/*
 * Shows one of the player's picked numbers. A match gets a visible circle and PickedColor text;
 * otherwise the text is BaseColor with no circle. LottoCardElement clones it once per pick and
 * passes whether that pick matched.
 */
using Altetia.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI {
    public class LottoCardPickedNumberElement : KMonoBehaviour {
        #region TYPE VARIABLES
        [SerializeField] Color BaseColor = new Color();
        [SerializeField] Color PickedColor = new Color();
        [SerializeField] TextMeshProUGUI Number = null;
        [SerializeField] Image CircleImg = null;
        bool m_IsPicked;
        public bool IsPicked { get { return m_IsPicked; } }
        #endregion // END TYPE VARIABLES

        #region INIT
        public void Init(string number, Transform parent, bool isPicked) { 
            // A null parent keeps the current parent and layout values, and only the state and
            // text are set.
            if(parent != null) {
                transform.SetParent(parent);
                transform.localScale = Vector3.one;
                transform.localPosition = Vector3.zero;
                GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            }
            m_IsPicked = isPicked;
            CircleImg.enabled = m_IsPicked;
            Number.text = number;
            Number.color = m_IsPicked ? PickedColor : BaseColor;
        }
        #endregion // END INIT
    }
}
