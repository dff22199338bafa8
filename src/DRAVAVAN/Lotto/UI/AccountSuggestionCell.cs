/*
 * A clickable row showing one suggested account. Init sets its header, and DataVO sets its masked
 * email and token balance.
 */
using UnityEngine;
using DRAVAVAN.Lotto.Controls;
using TMPro;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
    public class AccountSuggestionCell : BaseLottoUGUIButton
    {
        #region Member variables

        [SerializeField]
        private TextMeshProUGUI HeaderLbl;

        [SerializeField]
        private TextMeshProUGUI EmailLbl;

        [SerializeField]
        private TextMeshProUGUI TokenLbl;

        private AccountSuggestionVO m_DataVO;

        #endregion

        #region Constructor

        public AccountSuggestionCell() { }


        #endregion

        #region Properties

        public AccountSuggestionVO DataVO
        {
            get
            {
                return m_DataVO;
            }
            // The value must not be null, because the labels read it at once. "N0" adds group
            // separators and no decimals, so 12345 shows as "12,345" under an English culture.
            set
            {
                m_DataVO = value;
                EmailLbl.text = m_DataVO.MaskedEmail;
                TokenLbl.text = m_DataVO.TokenBalance.ToString("N0");
            }
        }

        #endregion

        #region Class Functions

        public void Init(Transform parent, string header)
        {
            // Scale and position are reset after reparenting so the cell sits at its parent's
            // origin at unit scale.
            transform.SetParent(parent);
            transform.localScale = Vector3.one;
            transform.localPosition = Vector2.zero;
            HeaderLbl.text = header;
        }
        #endregion
    }
}
