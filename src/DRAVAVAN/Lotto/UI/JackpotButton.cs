/*
 * A button that shows a jackpot's minimum bet. Assigning DataVO stores the JackpotVO and writes
 * "Bet " followed by its Bet value into MinBetLbl.
 */
using UnityEngine;
using TMPro;
using DRAVAVAN.Lotto.Data;


namespace DRAVAVAN.Lotto.UI
{
    public class JackpotButton : BaseLottoBlastButton
    {
        [Header("TextMeshPros")]
        [SerializeField] public TextMeshPro MinBetLbl;
        [SerializeField] public TextMeshPro TokenMultiplierLbl;

        public JackpotButton() : base()
        {
        }

        private JackpotVO m_DataVO;
        public JackpotVO DataVO
        {
            get
            {
                return m_DataVO;
            }
            set
            {
                m_DataVO = value;

                // "N0" groups digits and drops decimals, so a Bet of 25000 shows as "Bet 25,000"
                // under an English culture. The assigned value must not be null.
                MinBetLbl.text = "Bet " + ((m_DataVO.Bet)).ToString("N0");
            }
        }

        public int JackpotIndex
        {
            get;
            set;
        }
    }
}
