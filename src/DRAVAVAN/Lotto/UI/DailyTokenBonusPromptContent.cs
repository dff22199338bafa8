/*
 * Holds the scene references for the daily token bonus prompt, set in the Unity inspector. It has
 * no logic of its own: a controller fills its labels, animates its day elements and listens to its
 * two buttons.
 */
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace DRAVAVAN.Lotto.UI
{
    public class DailyTokenBonusPromptContent : BaseLottoUGUIContent
    {
        #region RectTransforms
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Visuals;
        #endregion

        #region TextMeshProUGUIs
        [Header("TextMeshProUGUIs")]
        [SerializeField]
        public TextMeshProUGUI MessageLabel;

        [SerializeField]
        public TextMeshProUGUI BankedTokenAmountLbl;

        [SerializeField]
        public TextMeshProUGUI CollectBtnLbl;
        #endregion

        #region List
        /// <summary>
        /// Ordered by day: the element at index i shows the configured bonus for day i + 1, and it
        /// is highlighted when the streak equals i + 1.
        /// </summary>
        [SerializeField]
        [Header("Daily Token Bonus Day Elements")]
        public List<DailyTokenBonusDayElement> DailyTokenBonusDayElements;
        #endregion

        #region LOTTOUI Buttons
        [Header("Buttons")]
        [SerializeField]
        public BaseLottoUGUIButton CollectBtn;

        [SerializeField]
        public BaseLottoUGUIButton CloseBtn;
        #endregion
    }
}
