/*
 * One labelled slot on the prize wheel. Assigning Data writes the value text and shows either the
 * coin icon or the money icon and background, depending on the prize type. The rectTransform
 * property looks up the component on first access and caches it.
 */
using Altetia.Core;

using UnityEngine;
using TMPro;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class PrizeWheelItem : KMonoBehaviour
    {
        public RectTransform rectTransform
        {
            get
            {
                if (m_RectTransform == null)
                {
                    m_RectTransform = GetComponent<RectTransform>();
                }

                return m_RectTransform;
            }
        }

        /// <summary>
        /// Write-only. Cash shows a dollar prefix, so quantity 100 displays as "$100", while tokens
        /// show only the number. Any other type leaves the display as it was, and a null value
        /// throws when its Type is read.
        /// </summary>
        public PrizeWheelItemDataVO Data
        {
            set
            {
                switch (value.Type)
                {
                    case PrizeType.Cash:
                        ValueTxt.text = "$" + value.Quantity.ToString();
                        MoneyBg.SetActive(true);
                        IconCoins.SetActive(false);
                        IconMoney.SetActive(true);
                        break;
                    case PrizeType.Tokens:
                        ValueTxt.text = value.Quantity.ToString();
                        MoneyBg.SetActive(false);
                        IconCoins.SetActive(true);
                        IconMoney.SetActive(false);
                        break;
                }
            }
        }

        [SerializeField]
        public GameObject IconCoins;

        [SerializeField]
        public GameObject IconMoney;

        [SerializeField]
        public GameObject MoneyBg;

        [SerializeField]
        public TextMeshProUGUI ValueTxt;

        RectTransform m_RectTransform;
    }
}
