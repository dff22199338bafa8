/*
 * Runs a sign-in prompt that collects an e-mail and a password, checks them locally, and raises
 * OnSubmitted or OnCancelled. After the prefab loads, the e-mail field is prefilled from stored
 * user data. Handlers are attached only once play-in finishes, and they are detached while a
 * sign-in click is handled. Focusing a field slides the Visuals container so that field sits at a
 * fixed spot; ending an edit either moves on to the next field or slides back. Validation writes
 * trimmed text back into the fields and records failure in m_IsError, which sign-in reads to
 * choose between re-arming the handlers and submitting.
 */
using System;

using UnityEngine;

using DG.Tweening;

using Altetia.Command;
using Altetia.AssetManagement;
using Altetia.UGUI.Controls;

using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Util;
using System.Text.RegularExpressions;
using Altetia.Util;

namespace DRAVAVAN.Lotto.UI
{
    public class EmailEntryPromptController : AbstractPromptController
    {
        // //////////////////////////////////
        // EVENTS
        // //////////////////////////////////

        public event EventHandler OnCancelled;
        /// <summary>
        /// Raised once both values pass validation and before the prompt clears itself. Listeners
        /// read the result through EmailAddress and Password.
        /// </summary>
        public event EventHandler OnSubmitted;

        // //////////////////////////////////
        // MEMBERS
        // //////////////////////////////////

        private bool m_HasSeenPassword;
        private string m_EmailAddress;
        private string m_Password;
        /// <summary>
        /// OutputError sets this and ClearErrorOutput resets it. After ValidateInput it tells
        /// whether the last check failed.
        /// </summary>
        private bool m_IsError;
        /// <summary>
        /// The server's refusal of the last sign-in, shown in the error label with the refused
        /// e-mail once the prompt is loaded.
        /// </summary>
        private string m_ErrorMessage;

        /// <summary>
        /// Holds the field that has focus, or null. Deselect events from any other field are
        /// ignored, so a late deselect cannot slide the container back.
        /// </summary>
        private UGUIInputField m_ActiveInput;
        private EmailEntryPromptContent m_Content;

        // //////////////////////////////////
        // INITS
        // //////////////////////////////////

        public EmailEntryPromptController(string _emailAddress = null, string _errorMessage = null)
            : base(
                "UGUI USER LOGIN",
                "EmailEntryPrompt_KProc.prefab",
                new string[] { "LibraryL22UserLoginAssets" }
            )
        {
            // A null error message opens the prompt normally. With a message, the passed e-mail
            // replaces the prefilled address and the error is shown.
            m_EmailAddress = _emailAddress;
            m_ErrorMessage = _errorMessage;
        }

        // //////////////////////////////////
        // GET / SET
        // //////////////////////////////////

        public string EmailAddress
        {
            get { return m_EmailAddress; }
        }

        public string Password
        {
            get { return m_Password; }
        }

        // //////////////////////////////////
        // PUBLIC
        // //////////////////////////////////


        protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
        {
            // Inserted at index 0 so the loader appears before the other preload steps run. PlayIn
            // hides it again.
            _preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<EmailEntryPromptContent>();
            m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();

            ContentVisuals = m_Content.Visuals;
            ScreenHeight = m_Content.GetComponent<RectTransform>().sizeDelta.y;

            string previousEmail = (AppContent.Instance.PendingLocalLoadUserData.ConfirmedEmailAddress != null && AppContent.Instance.PendingLocalLoadUserData.ConfirmedEmailAddress != string.Empty) ?
                AppContent.Instance.PendingLocalLoadUserData.ConfirmedEmailAddress : AppContent.Instance.PendingLocalLoadUserData.EmailAddress;

            m_Content.EmailInput.Input.shouldHideMobileInput = false;
            m_Content.EmailInput.Input.text = previousEmail != null ? previousEmail : string.Empty;
            ((TMPro.TextMeshProUGUI)(object)m_Content.EmailInput.Input.placeholder).text = "Enter DRAVAVAN Email Address";

            m_Content.PasswordInput.Input.shouldHideMobileInput = false;
            m_Content.PasswordInput.Input.text = string.Empty;
            ((TMPro.TextMeshProUGUI)(object)m_Content.PasswordInput.Input.placeholder).text = "Password";

            m_Content.ErrorLbl.gameObject.SetActive(false);
            m_Content.InfoLbl.gameObject.SetActive(true);

            if (m_ErrorMessage != null)
            {
                m_Content.EmailInput.Input.text = m_EmailAddress;
                // No field is passed here, so only the labels change and neither input is flagged.
                OutputError(m_ErrorMessage);
            }
        }

        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader(null, false);
            base.PlayIn();
        }

        protected override void InitAfterPlayInComplete()
        {
            // Attaching handlers here, rather than at load, means nothing responds to input while
            // the prompt is still animating in.
            AddListeners();
        }

        // //////////////////////////////////
        // UI HANDLERS
        // //////////////////////////////////

        private void HandleSignInBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            // Handlers are detached first so another tap cannot start a second sign-in while this
            // one runs. They are re-attached only when validation fails.
            RemoveListeners();

            AppContent.Instance.AudioManager.Play("LBBTN2.wav", -1, 0, 0.0f, null);

            ValidateInput();
            if (m_IsError == true)
            {
                AddListeners();
            }
            else
            {
                // Dispatched before ClearSelf, so listeners still see the values read during
                // validation.
                OnSubmitted.Dispatch(this);
                ClearSelf();
            }
        }

        private void HandleForgotPassBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.RecoverForgottenPassword();
        }

        private void HandlePrivacyPolicyOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.ShowPrime31Webview(AppContent.Instance.AppData.Config.PrivacyPolicyURL, true);
        }

        private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav", -1, 0, 0.0f, null);

            RemoveListeners();
            OnCancelled.Dispatch(this);
            ClearSelf();
        }

        // /////////////////////////////////
        // EVENT LOGIC
        // /////////////////////////////////

        private void AddListeners()
        {
            m_Content.SignInBtn.OnClick += HandleSignInBtnOnClick;
            m_Content.ForgotPassBtn.OnClick += HandleForgotPassBtnOnClick;
            m_Content.PrivacyPolicyBtn.OnClick += HandlePrivacyPolicyOnClick;
            m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;

            m_Content.EmailInput.Input.onEndEdit.AddListener(HandleEmailOnEndEdit);
            m_Content.EmailInput.OnSubmitted += HandleEmailOnSubmitted;
            m_Content.EmailInput.OnSelected += HandleInputOnSelected;
            m_Content.EmailInput.OnDeselected += HandleInputOnDeselected;

            m_Content.PasswordInput.Input.onEndEdit.AddListener(HandlePasswordOnEndEdit);
            m_Content.PasswordInput.OnSubmitted += HandlePasswordOnSubmitted;
            m_Content.PasswordInput.OnSelected += HandleInputOnSelected;
            m_Content.PasswordInput.OnDeselected += HandleInputOnDeselected;
        }

        private void RemoveListeners()
        {
            m_Content.SignInBtn.OnClick -= HandleSignInBtnOnClick;
            m_Content.ForgotPassBtn.OnClick -= HandleForgotPassBtnOnClick;
            m_Content.PrivacyPolicyBtn.OnClick -= HandlePrivacyPolicyOnClick;
            m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;

            m_Content.EmailInput.Input.onEndEdit.RemoveListener(HandleEmailOnEndEdit);
            m_Content.EmailInput.OnSubmitted -= HandleEmailOnSubmitted;
            m_Content.EmailInput.OnSelected -= HandleInputOnSelected;
            m_Content.EmailInput.OnDeselected -= HandleInputOnDeselected;

            m_Content.PasswordInput.Input.onEndEdit.RemoveListener(HandlePasswordOnEndEdit);
            m_Content.PasswordInput.OnSubmitted -= HandlePasswordOnSubmitted;
            m_Content.PasswordInput.OnSelected -= HandleInputOnSelected;
            m_Content.PasswordInput.OnDeselected -= HandleInputOnDeselected;
        }

        private void HandleEmailOnEndEdit(string arg0)
        {
            // Leaving the field and submitting it both lead to the same handler.
            HandleEmailOnSubmitted(null, null);
        }

        private void HandlePasswordOnEndEdit(string arg0)
        {
            HandlePasswordOnSubmitted(null, null);
        }

        private void HandleEmailOnSubmitted(object _sender, UGUIInteractionEventArgs _args)
        {
            m_EmailAddress = m_Content.EmailInput.Input.text;
            m_Content.EmailInput.Input.DeactivateInputField();

            // The empty check comes first, so an empty field skips IsEmailValid and only slides
            // back, with no error shown. A non-empty address is trimmed and checked, and a valid
            // one hands focus to the password field.
            if (string.IsNullOrEmpty(m_EmailAddress) == false && IsEmailValid() == true)
            {
                m_Content.PasswordInput.Input.ActivateInputField();
                m_ActiveInput = m_Content.PasswordInput;
                MoveToInputFieldPosition(m_Content.PasswordPosition.anchoredPosition.y);
            }
            else
            {
                // Passing m_ActiveInput itself always matches, so this always clears the active
                // field and slides to the default position.
                HandleInputOnDeselected(m_ActiveInput, null);
            }
        }

        private void HandlePasswordOnSubmitted(object _sender, UGUIInteractionEventArgs _args)
        {
            m_Password = m_Content.PasswordInput.Input.text;
            m_Content.PasswordInput.Input.DeactivateInputField();
            HandleInputOnDeselected(m_Content.PasswordInput, null);

            // A password that passes goes straight to sign-in, which checks both fields again. An
            // empty password only slides back, with no error shown.
            if (string.IsNullOrEmpty(m_Password) == false && IsPasswordValid() == true)
            {
                HandleSignInBtnOnClick(null, null);
            }
            else
            {
                HandleInputOnDeselected(m_ActiveInput, null);
            }
        }

        private void HandleInputOnSelected(object _sender, UGUIInteractionEventArgs _args)
        {
            // The previous field is deselected first, so its state is cleared before the new field
            // takes over.
            if (m_ActiveInput != null)
            {
                HandleInputOnDeselected(m_ActiveInput, null);
            }

            m_ActiveInput = (UGUIInputField)_sender;

            if (m_ActiveInput == m_Content.EmailInput)
            {
                m_Content.InfoLbl.text = "Please enter your DRAVAVAN Email Address";
                MoveToInputFieldPosition(m_Content.EmailPosition.anchoredPosition.y);
            }
            else if (m_ActiveInput == m_Content.PasswordInput)
            {
                m_Content.InfoLbl.text = "Please enter your DRAVAVAN Password. Remember it is case sensitive!";
                MoveToInputFieldPosition(m_Content.PasswordPosition.anchoredPosition.y);
            }
        }

        private void HandleInputOnDeselected(object _sender, UGUIInteractionEventArgs _args)
        {
            if (m_ActiveInput == _sender as UGUIInputField)
            {
                m_ActiveInput = null;
                MoveToDefaultPosition();
            }
        }

        private void MoveToInputFieldPosition(float toPositionY)
        {
            // For example, InputSelectedPosition y 400 and EmailPosition y 100 give 300. The
            // container moves by the gap between the field's anchor and the target spot.
            float posToY = m_Content.InputSelectedPosition.anchoredPosition.y - toPositionY;
            // Any running slide is killed so two tweens don't fight over the same position.
            m_Content.Visuals.DOKill();
            m_Content.Visuals.DOAnchorPosY(posToY, 1.0f, false).SetEase(Ease.InOutQuad);
        }

        private void MoveToDefaultPosition()
        {
            m_Content.Visuals.DOKill();
            // Anchored y 0 is the resting layout.
            m_Content.Visuals.DOAnchorPosY(0.0f, 1.0f, false).SetEase(Ease.InOutQuad);
        }

        protected override void DisposeSelf()
        {
            // Handlers are removed before m_Content is nulled, because RemoveListeners reaches the
            // fields through it.
            RemoveListeners();

            m_Content = null;

            base.DisposeSelf();
        }

        private bool IsEmailValid()
        {
            // The trimmed text is written back, so the field shows exactly what is validated and
            // later returned through EmailAddress.
            m_EmailAddress = m_Content.EmailInput.Input.text;
            m_EmailAddress = m_EmailAddress.Trim();
            m_Content.EmailInput.Input.text = m_EmailAddress;

            // Local part of word and symbol characters, dot-separated. Domain is either labels
            // ending in a TLD of 2 or more letters, or a dotted four-number IP address.
            Regex matcher = new Regex(@"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$");

            // Clearing first means m_IsError afterwards reflects only this check.
            ClearErrorOutput();

            if (m_EmailAddress == string.Empty)
            {
                OutputError(
                        "Please enter a valid email address",
                        m_Content.EmailInput
                       );
                return false;
            }
            else
            {
                if (matcher.IsMatch(m_EmailAddress) == false)
                {
                    OutputError(
                            "Please enter a valid email address",
                            m_Content.EmailInput
                           );
                    return false;
                }
            }


            return true;
        }

        private bool IsPasswordValid()
        {
            // This check leaves earlier error state alone; ValidateInput relies on IsEmailValid
            // having cleared it first.
            m_Password = m_Content.PasswordInput.Input.text;
            m_Password = m_Password.Trim();
            m_Content.PasswordInput.Input.text = m_Password;

            // Length is counted after trimming. "  abc12 " becomes "abc12", which is 5 characters
            // and fails, while "abc123" passes.
            if (m_Password == string.Empty || m_Password.Length < 6)
            {
                OutputError(
                        "Please enter a valid password",
                        m_Content.PasswordInput
                       );
                return false;
            }

            return true;
        }

        // ////////////////////////////////
        // HELPERS
        // ////////////////////////////////

        private void ValidateInput()
        {
            // Both fields are deactivated and the container slides back first, so the layout is at
            // rest whatever the outcome.
            m_Content.EmailInput.Input.DeactivateInputField();
            m_Content.PasswordInput.Input.DeactivateInputField();
            MoveToDefaultPosition();

            // The password is checked only when the e-mail passes, so at most one error message
            // shows at a time.
            if (IsEmailValid() == false)
            {
                return;
            }

            IsPasswordValid();
        }

        private void OutputError(string errorMsg, params UGUIInputField[] _inputs)
        {
            m_IsError = true;
            m_Content.ErrorLbl.gameObject.SetActive(true);
            m_Content.InfoLbl.gameObject.SetActive(false);

            m_Content.ErrorLbl.text = errorMsg;
            // Each passed field is marked with an error state. Calls with no fields change only
            // the labels.
            for (int i = 0; i < _inputs.Length; ++i)
            {
                _inputs[i].HasError = true;
            }
        }

        private void ClearErrorOutput()
        {
            // The error and info labels are set as opposites, so exactly one of them is visible.
            m_IsError = false;
            m_Content.ErrorLbl.gameObject.SetActive(m_IsError);
            m_Content.InfoLbl.gameObject.SetActive(!m_IsError);
            m_Content.ErrorLbl.text = string.Empty;
        }

    }
}
