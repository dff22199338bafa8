using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Altetia.UGUI;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Util;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Serialized references for the UGUI HUD prefab, filled in the Inspector.
    /// </summary>
    public class LottoHUDContent : BaseLottoUGUIContent
    {
        [Header("RectTransforms")]
        [SerializeField] public RectTransform Visuals;

        [Header("Buttons")]
        [SerializeField] public BaseLottoUGUIButton AppMenuBtn;
        [SerializeField] public BaseLottoUGUIButton StatusBtn;
        [SerializeField] public BaseLottoUGUIButton TokensBtn;

        [Header("Images")]
        [SerializeField] public Image VIPIcon;
        /// <summary>
        /// The named gems are not read by LottoHUDController.
        /// </summary>
        [SerializeField] public Image GemBlackDiamond, GemBronze, GemDiamond, GemEmerald, GemGold, GemPlatinum, GemSapphire, GemSilver;
        /// <summary>
        /// Drives the gem display. The list order must match the level order in DRAVAVANLevels,
        /// because the level index picks the gem.
        /// </summary>
        [SerializeField] public List<Image> AllGems;

        [Header("TextMeshProUGUIs")]
        [SerializeField] public TextMeshProUGUI TokenAmountLbl;
        [SerializeField] public TextMeshProUGUI TokensLbl;
    }
}
