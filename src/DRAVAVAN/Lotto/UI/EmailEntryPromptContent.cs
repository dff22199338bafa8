/*
 * Holds the scene references a login prompt controller reads once its prefab loads: a container
 * that slides, three anchor transforms whose y positions set how far it slides, two input fields,
 * four buttons and five labels. The fields are public, so the controller reads them and subscribes
 * to them directly.
 */
using Altetia.UGUI.Controls;

using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class EmailEntryPromptContent : BaseLottoUGUIContent
    {
        // ////////////////////////////////
        // SERIALIZED
        // ////////////////////////////////

        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Visuals;

        /// <summary>
        /// This is the spot an active field is slid to. Its anchored y minus the y of EmailPosition
        /// or PasswordPosition gives the target offset for Visuals.
        /// </summary>
        [SerializeField]
        public RectTransform InputSelectedPosition;
        
        [SerializeField]
        public RectTransform EmailPosition;

        [SerializeField]
        public RectTransform PasswordPosition;

        [Header("TMP_InputFields")]
        [SerializeField]
        public UGUIInputField EmailInput;

        [SerializeField]
        public UGUIInputField PasswordInput;

        [Header("Buttons")]
        [SerializeField]
        public DRAVAVAN.Lotto.Controls.BaseLottoUGUIButton SignInBtn;

        [SerializeField]
        public DRAVAVAN.Lotto.Controls.BaseLottoUGUIButton ForgotPassBtn;

        [SerializeField]
        public DRAVAVAN.Lotto.Controls.BaseLottoUGUIButton PrivacyPolicyBtn;

        [SerializeField]
        public DRAVAVAN.Lotto.Controls.BaseLottoUGUIButton CloseBtn;

        [Header("TextMeshProUGUIs")]
        [SerializeField]
        public TMPro.TextMeshProUGUI InfoLbl;

        [SerializeField]
        public TMPro.TextMeshProUGUI ErrorLbl;

        [SerializeField]
        public TMPro.TextMeshProUGUI SignInLbl;

        [SerializeField]
        public TMPro.TextMeshProUGUI ForgotPassLbl;

        [SerializeField]
        public TMPro.TextMeshProUGUI PrivacyPolicyLbl;
    }
}
