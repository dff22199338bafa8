/*
 * Shows a prompt that asks the user to confirm an email address, validates what was entered, and
 * reports the result through the OnSubmitted or OnCancelled events. A loader is inserted ahead of
 * the content preload and hidden when play-in starts, and input listeners are attached only after
 * play-in completes. The confirm button, the input's submit and the end of an edit all lead to the
 * same confirm handler. That handler unhooks the listeners and validates, then either rehooks them
 * on error or dispatches OnSubmitted and clears the prompt. Selecting the field slides the visuals
 * so the field lines up with a marker, and deselecting it slides them back to y 0.
 */
using System;
using DG.Tweening;
using Altetia.Command;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Util;
using UnityEngine;
using System.Text.RegularExpressions;

namespace DRAVAVAN.Lotto.UI
{
    public class EmailConfirmationPromptController : AbstractPromptController
    {
        // events
        public event EventHandler OnCancelled;
        /// <summary>
        /// Raised only after validation passes, so EmailAddress then holds the trimmed address.
        /// </summary>
        public event EventHandler OnSubmitted;

        // public 
        public string EmailAddress
        {
            get
            {
                return m_EmailAddress;
            }
        }
        // private 
        private string m_EmailAddress;
        /// <summary>
        /// Set by OutputError and reset by ClearErrorOutput. The confirm handler reads it to decide
        /// whether to go on.
        /// </summary>
        private bool m_IsError;
        /// <summary>
        /// The currently focused input, or null. HandleInputOnDeselected only acts when its sender
        /// matches this field.
        /// </summary>
        private UGUIInputField m_ActiveInput;
        private EmailConfirmationPromptContent m_Content;

        public EmailConfirmationPromptController()
            : base("UGUI USER UPPER LOGIN", "EmailConfirmationPrompt_KProc.prefab", new string[] { "LibraryL22UserLoginAssets" })
        {
        }

        protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, Altetia.AssetManagement.LibraryHandle _libraryHandle)
        {
            // Inserting at index 0 makes the loader appear before any other preload command runs,
            // and it reports load progress as it goes.
            _preloadContentCommand.InsertCommand(0, new DRAVAVAN.Lotto.Command.ShowLoaderCommand("LOADING", this.ReturnContentLoadProgress));
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = this.GetContent<EmailConfirmationPromptContent>();

            //scale up the ui for aspect ratio
            m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();

            // These hand the scaled visuals and the content height to the base controller.
            ContentVisuals = m_Content.Visuals;
            ScreenHeight = m_Content.GetComponent<RectTransform>().sizeDelta.y;

            //setup input fields
            m_Content.EmailInput.Input.shouldHideMobileInput = false;
            // Clears any text left in the reused prefab so a fresh prompt always starts empty.
            m_Content.EmailInput.Input.text = string.Empty;
            ((TMPro.TextMeshProUGUI)(object)m_Content.EmailInput.Input.placeholder).text = "Enter Email";

            //hide error labels
            m_Content.ErrorLbl.gameObject.SetActive(false);
            m_Content.InfoLbl.gameObject.SetActive(true);
            // The info label starts visible with localized body copy. OutputError later swaps it
            // for the error label.
            m_Content.InfoLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_EMAIL_CONFIRMATION_BODY");
        }

        protected override void PlayIn()
        {
            // hide loader for the the blur effect to take over
            AppContent.Instance.GenericLoader.HideLoader(null);

            // The loader is hidden first so the base play-in effect is not covered by it.
            base.PlayIn();
        }

        protected override void InitAfterPlayInComplete()
        {
            // Listeners are attached only once play-in has finished, so the user cannot click or
            // type during the intro.
            AddListeners();
        }

        private void HandleConfirmEmailBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            // Unhooking first blocks repeat clicks or submits from re-entering while validation
            // and dispatch run.
            RemoveListeners();
            AppContent.Instance.AudioManager.Play("LBBTN2.wav");

            ValidateInput();

            // ValidateInput has no return value and reports its result only through m_IsError.
            if (m_IsError)//do not progress forward
            {
                AddListeners();
                return;
            }
            else//progress forward
            {
                OnSubmitted.Dispatch(this);
            }

            // ClearSelf runs only on success. The error branch returns early, so the prompt stays
            // open for another try.
            ClearSelf();
        }

        private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav");
            RemoveListeners();
            // Listeners are removed before the cancel event is dispatched and the prompt is
            // cleared, matching the order used on confirm.
            OnCancelled.Dispatch(this);
            ClearSelf();
        }

        private void AddListeners()
        {
            m_Content.ConfirmEmailBtn.OnClick += this.HandleConfirmEmailBtnOnClick;
            m_Content.CloseBtn.OnClick += this.HandleCloseBtnOnClick;
            m_Content.EmailInput.OnSubmitted += this.HandleEmailOnSubmitted;
            m_Content.EmailInput.Input.onEndEdit.AddListener(this.HandleEmailOnEndEdit);
            m_Content.EmailInput.OnSelected += this.HandleInputOnSelected;
            m_Content.EmailInput.OnDeselected += this.HandleInputOnDeselected;
        }

        private void RemoveListeners()
        {
            m_Content.ConfirmEmailBtn.OnClick -= this.HandleConfirmEmailBtnOnClick;
            m_Content.CloseBtn.OnClick -= this.HandleCloseBtnOnClick;
            m_Content.EmailInput.OnSubmitted -= this.HandleEmailOnSubmitted;
            m_Content.EmailInput.Input.onEndEdit.RemoveListener(this.HandleEmailOnEndEdit);
            m_Content.EmailInput.OnSelected -= this.HandleInputOnSelected;
            m_Content.EmailInput.OnDeselected -= this.HandleInputOnDeselected;
        }

        private void HandleEmailOnEndEdit(string arg0)
        {
            // onEndEdit passes the text, but it is ignored here and reread from the field by the
            // submit handler.
            HandleEmailOnSubmitted(null, null);
        }

        private void HandleEmailOnSubmitted(object _sender, UGUIInteractionEventArgs _args)
        {
            m_EmailAddress = m_Content.EmailInput.Input.text;
            m_Content.EmailInput.Input.DeactivateInputField();

            // Because of short-circuiting, empty text skips IsEmailValid, so no error message
            // appears and the view just slides back. Whitespace-only text such as "  " is not
            // empty, so it reaches IsEmailValid, gets trimmed and shows the error.
            if (!(string.IsNullOrEmpty(m_EmailAddress)) && IsEmailValid())
            {
                // The address is validated again inside the confirm handler, which also removes
                // listeners and dispatches OnSubmitted.
                HandleConfirmEmailBtnOnClick(null, null);    
            }
            else
            {
                // If m_ActiveInput is null, the "as" cast also yields null, the match succeeds and
                // the view still returns to its default position.
                HandleInputOnDeselected(m_ActiveInput, null);
            }
        }

        private void HandleInputOnSelected(object _sender, UGUIInteractionEventArgs _args)
        {
            //deselect previous input
            if (m_ActiveInput != null)
            {
                HandleInputOnDeselected(m_ActiveInput, null);
            }

            // The cast assumes the sender is a UGUIInputField, and it throws if the sender is any
            // other type.
            m_ActiveInput = (UGUIInputField)_sender;

            if (m_ActiveInput == m_Content.EmailInput)
            {
                m_Content.InfoLbl.text = "Please confirm your Email Address";
                this.MoveToInputFieldPosition(m_Content.EmailPosition.anchoredPosition.y);
            }
        }

        private void HandleInputOnDeselected(object _sender, UGUIInteractionEventArgs _args)
        {
            if (m_ActiveInput == (_sender as UGUIInputField))
            {
                m_ActiveInput = null;
                this.MoveToDefaultPosition();
            }
        }

        private void MoveToInputFieldPosition(float toPositionY)
        {
            // Example: with InputSelectedPosition.y at 200 and EmailPosition.y at -150, Visuals
            // slides to y 350.
            float targetPosY = m_Content.InputSelectedPosition.anchoredPosition.y - toPositionY;

            // DOKill stops any running tween on Visuals so the new one-second move does not
            // compete with an earlier one.
            m_Content.Visuals.DOKill();
            m_Content.Visuals.DOAnchorPosY(targetPosY, 1).SetEase(Ease.InOutQuad);
        }

        private void MoveToDefaultPosition()
        {
            m_Content.Visuals.DOKill();
            m_Content.Visuals.DOAnchorPosY(0, 1).SetEase(Ease.InOutQuad);
        }

        /// <summary>
        /// Validations from www.regular-expressions.info/email.html
        /// commonly used regular expresssions
        /// </summary>
        /// <returns>the is email valid.</returns>
        private bool IsEmailValid()
        {
            m_EmailAddress = m_Content.EmailInput.Input.text;
            m_EmailAddress = m_EmailAddress.Trim();
            // The trimmed text is written back, so the field and EmailAddress match what is
            // validated.
            m_Content.EmailInput.Input.text = m_EmailAddress;

            // The domain ends in 2 or more letters, or is four dot-separated groups of 1 to 3 digits.
            // The local part allows dots only between characters.
            Regex EmailRegex = new Regex(@"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$");

            // Clearing the error first means a valid address leaves m_IsError false and the info
            // label showing.
            ClearErrorOutput();

            if (m_EmailAddress == string.Empty) //invalid if this field is empty , display message
            {
                OutputError("Please enter a valid email address", m_Content.EmailInput);
                return false;
            }

            if (!EmailRegex.IsMatch(m_EmailAddress)) //invalid if this field is malformed, display message
            {
                OutputError("Please enter a valid email address", m_Content.EmailInput);
                return false;
            }
            return true;
        }

        private void ValidateInput()
        {
            m_Content.EmailInput.Input.DeactivateInputField();
            // The view is slid back before validating, so any error label is seen in the default
            // layout.
            this.MoveToDefaultPosition();

            if (!IsEmailValid())
            {
                return;
            }
        }

        private void OutputError(string errorMsg, params UGUIInputField[] _inputs)
        {
            m_IsError = true;
            m_Content.ErrorLbl.text = errorMsg;
			m_Content.ErrorLbl.gameObject.SetActive(true);
            m_Content.InfoLbl.gameObject.SetActive(false);

            // The params array lets one message flag several inputs. Here it is called with the
            // single email field.
            for (int i = 0, length = _inputs.Length; i < length; i++)
            {
                var _input = _inputs[i];
                _input.HasError = true;
            }
        }

        private void  ClearErrorOutput()
        {
            m_IsError = false; 
            m_Content.ErrorLbl.gameObject.SetActive(false);
            m_Content.InfoLbl.gameObject.SetActive(true);
            m_Content.ErrorLbl.text = string.Empty;
        }

        protected override void DisposeSelf()
        {
            this.OnCancelled = null;
            this.OnSubmitted = null;
            // Listeners must be removed before m_Content is set to null, because RemoveListeners
            // dereferences it.
            this.RemoveListeners();

            m_Content = null;

            base.DisposeSelf();
        }
    }
}
