/*
 * Holds the Inspector-assigned references for the email confirmation prompt: the visuals root that
 * gets scaled and slid, two position markers, the confirm and close buttons, info and error
 * labels, and the email input. EmailConfirmationPromptController reads all of these fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DRAVAVAN.Lotto.Controls;
using Altetia.UGUI.Controls;

namespace DRAVAVAN.Lotto.UI
{
    public class EmailConfirmationPromptContent : BaseLottoUGUIContent
    {
        //RectTransform
        [SerializeField]
        [Header("RectTransforms")]
        public RectTransform
            Visuals;

        /// <summary>
        /// Only the y values of these markers are used. The controller slides Visuals by
        /// InputSelectedPosition.y minus EmailPosition.y when the field is selected.
        /// </summary>
        [SerializeField]
        public RectTransform
            InputSelectedPosition,
            EmailPosition;

        //LottoUGUIButton
        [SerializeField]
        [Header("Buttons")]
        public BaseLottoUGUIButton
            ConfirmEmailBtn,
            CloseBtn;

        //TextMeshProUGUI
        [SerializeField]
        [Header("TextMeshProUGUIs")]
        public TextMeshProUGUI
            InfoLbl,
            ErrorLbl,
            ConfirmEmailLbl;

        //InputFields
        [SerializeField]
        [Header("Input Fields")]
        public UGUIInputField
            EmailInput;
    }
}
