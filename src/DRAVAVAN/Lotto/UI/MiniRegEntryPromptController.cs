/*
 * Drives a four-field registration form: email, confirmation email, password and confirmation
 * password. Listeners are attached only after the intro animation finishes. From then on,
 * submitting or finishing an edit in one field moves focus to the next field and slides the panel
 * so the active field sits at the selected-input height. Pressing Register, or entering a matching
 * confirmation password, runs the full check in ValidateInput. The shared m_IsError flag then
 * decides whether OnSubmitted fires with EmailAddress and Password ready to read, or the form
 * stays open with an error shown. Close fires OnCancelled instead.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Util;
using TMPro;
using UnityEngine.UI;
using System.Text.RegularExpressions;

namespace DRAVAVAN.Lotto.UI
{
    public class MiniRegEntryPromptController : AbstractPromptController
    {
        public event EventHandler OnCancelled;
        /// <summary>
        /// Fires only after every check in ValidateInput passes. At that moment EmailAddress and
        /// Password hold the trimmed values that were written back into the fields.
        /// </summary>
        public event EventHandler OnSubmitted;

        public string EmailAddress
        {
            get { return m_EmailAddress; }
        }

        public string Password
        {
            get { return m_Password; }
        }

		/// <summary>
		/// Shown in InfoLbl at startup and each time a field is selected. InfoLbl is hidden while
		/// an error message is shown.
		/// </summary>
		public const string ENTER_EMAIL_AND_PASSWORD = "Please enter your Email Address and select a password";

        private string m_EmailAddress;
        private string m_ConfirmEmailAddress;
        private string m_Password;
        private string m_ConfirmPassword;
        /// <summary>
        /// Set by OutputError and cleared by ClearErrorOutput. HandleRegisterBtnOnClick reads it
        /// right after ValidateInput to choose between submitting and staying open.
        /// </summary>
        private bool m_IsError;

        /// <summary>
        /// The field the panel is currently slid to, or null when the panel is at its default
        /// height.
        /// </summary>
        private UGUIInputField m_ActiveInput;

        private MiniRegEntryPromptContent m_Content;

		public MiniRegEntryPromptController() : base("UGUI USER LOGIN", "MiniRegEntryPrompt_KProc.prefab", new string[] {"LibraryL22UserLoginAssets"})
		{
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Index 0 puts the loader ahead of every other preload step. PlayIn hides it once the
			// content is ready to animate in.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<MiniRegEntryPromptContent>();

			m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();

			ContentVisuals = m_Content.Visuals;
			// Hands the panel and the content's height to the base class before any animation
			// starts.
			ScreenHeight = m_Content.GetComponent<RectTransform>().sizeDelta.y;

			// With shouldHideMobileInput false, TextMeshPro keeps the native text box above the
			// on-screen keyboard visible for each field.
			m_Content.EmailInput.Input.shouldHideMobileInput = false;
			m_Content.ConfirmEmailInput.Input.shouldHideMobileInput = false;
			m_Content.PasswordInput.Input.shouldHideMobileInput = false;
			m_Content.ConfirmPasswordInput.Input.shouldHideMobileInput = false;

			m_Content.EmailInput.Input.placeholder.GetComponent<TextMeshProUGUI>().text = "Enter Email";
			m_Content.ConfirmEmailInput.Input.placeholder.GetComponent<TextMeshProUGUI>().text = "Confirm Email";
			m_Content.PasswordInput.Input.placeholder.GetComponent<TextMeshProUGUI>().text = "Enter Password";
			m_Content.ConfirmPasswordInput.Input.placeholder.GetComponent<TextMeshProUGUI>().text = "Confirm Password";

			m_Content.InfoLbl.text = ENTER_EMAIL_AND_PASSWORD;

			// Starts with no error: the error label is hidden, the info label is shown and
			// m_IsError is false.
			ClearErrorOutput();
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();

			base.PlayIn();
		}

		protected override void InitAfterPlayInComplete()
		{
			// Listeners attach only once play-in has finished, so no clicks or edits are handled
			// during the intro.
			AddListeners();
		}

		private void HandleRegisterBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			// Detaching first means further clicks are ignored while this one is handled. The
			// listeners come back only if validation fails.
			RemoveListeners();

			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			RemoveListeners();

			this.ValidateInput();

			if (m_IsError)
			{
				AddListeners();
				return;
			}

			// Reached only when ValidateInput raised no error.
			OnSubmitted.Dispatch(this);

			ClearSelf();
		}

		private void HandlePrivacyPolicyOnClick(object sender, UGUIInteractionEventArgs e)
		{
			// Opens the configured privacy-policy address in a web view. Listeners stay attached,
			// so the form keeps responding.
			AppContent.Instance.ShowPrime31Webview(AppContent.Instance.AppData.Config.PrivacyPolicyURL);
		}

		private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");

			this.RemoveListeners();

			// Listeners are removed before OnCancelled fires, so no field or button event reaches
			// this controller afterward.
			this.OnCancelled.Dispatch(this);

			this.ClearSelf();
		}

		private void AddListeners()
		{
			// Every subscription here has a matching removal in RemoveListeners. Adding again
			// without removing would run each handler twice per event.
			m_Content.RegisterBtn.OnClick += HandleRegisterBtnOnClick;
			m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
			m_Content.PrivacyPolicyBtn.OnClick += HandlePrivacyPolicyOnClick;

			m_Content.EmailInput.OnSubmitted += HandleEmailInputFieldsOnSubmitted;
			m_Content.ConfirmEmailInput.OnSubmitted += HandleConfirmEmailInputFieldsOnSubmitted;
			m_Content.PasswordInput.OnSubmitted += HandlePasswordInputFieldsOnSubmitted;
			m_Content.ConfirmPasswordInput.OnSubmitted += HandleConfirmPasswordInputFieldsOnSubmitted;

			// End-of-edit and the wrapper's OnSubmitted both route to the same per-field handler,
			// so either way of leaving a field advances the form.
			m_Content.EmailInput.Input.onEndEdit.AddListener(HandleEmailOnEditEnd);
			m_Content.ConfirmEmailInput.Input.onEndEdit.AddListener(HandleConfirmEmailOnEditEnd);
			m_Content.PasswordInput.Input.onEndEdit.AddListener(HandlePasswordOnEditEnd);
			m_Content.ConfirmPasswordInput.Input.onEndEdit.AddListener(HandleConfirmPasswordOnEditEnd);

			m_Content.EmailInput.OnSelected += HandleOnSelected;
			m_Content.ConfirmEmailInput.OnSelected += HandleOnSelected;
			m_Content.PasswordInput.OnSelected += HandleOnSelected;
			m_Content.ConfirmPasswordInput.OnSelected += HandleOnSelected;

			m_Content.EmailInput.OnDeselected += HandleOnDeselected;
			m_Content.ConfirmEmailInput.OnDeselected += HandleOnDeselected;
			m_Content.PasswordInput.OnDeselected += HandleOnDeselected;
			m_Content.ConfirmPasswordInput.OnDeselected += HandleOnDeselected;
		}

		private void RemoveListeners()
		{
			// Removing a handler that is not attached does nothing for C# events or UnityEvent
			// listeners. This makes repeated calls harmless, such as the one from DisposeSelf.
			m_Content.RegisterBtn.OnClick -= HandleRegisterBtnOnClick;
			m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
			m_Content.PrivacyPolicyBtn.OnClick -= HandlePrivacyPolicyOnClick;

			m_Content.EmailInput.OnSubmitted -= HandleEmailInputFieldsOnSubmitted;
			m_Content.ConfirmEmailInput.OnSubmitted -= HandleConfirmEmailInputFieldsOnSubmitted;
			m_Content.PasswordInput.OnSubmitted -= HandlePasswordInputFieldsOnSubmitted;
			m_Content.ConfirmPasswordInput.OnSubmitted -= HandleConfirmPasswordInputFieldsOnSubmitted;

			m_Content.EmailInput.Input.onEndEdit.RemoveListener(HandleEmailOnEditEnd);
			m_Content.ConfirmEmailInput.Input.onEndEdit.RemoveListener(HandleConfirmEmailOnEditEnd);
			m_Content.PasswordInput.Input.onEndEdit.RemoveListener(HandlePasswordOnEditEnd);
			m_Content.ConfirmPasswordInput.Input.onEndEdit.RemoveListener(HandleConfirmPasswordOnEditEnd);

			m_Content.EmailInput.OnSelected -= HandleOnSelected;
			m_Content.ConfirmEmailInput.OnSelected -= HandleOnSelected;
			m_Content.PasswordInput.OnSelected -= HandleOnSelected;
			m_Content.ConfirmPasswordInput.OnSelected -= HandleOnSelected;

			m_Content.EmailInput.OnDeselected -= HandleOnDeselected;
			m_Content.ConfirmEmailInput.OnDeselected -= HandleOnDeselected;
			m_Content.PasswordInput.OnDeselected -= HandleOnDeselected;
			m_Content.ConfirmPasswordInput.OnDeselected -= HandleOnDeselected;
		}

		/// <summary>
		/// This is a CALLBACK
		/// </summary>
		private void HandleEmailOnEditEnd(string arg0)
		{
			// The target handler ignores its sender and arguments, so nulls are passed.
			HandleEmailInputFieldsOnSubmitted(null, null);
		}

		/// <summary>
		/// This is a CALLBACK
		/// </summary>
		private void HandleConfirmEmailOnEditEnd(string arg0)
		{
			HandleConfirmEmailInputFieldsOnSubmitted(null, null);
		}

		/// <summary>
		/// This is a CALLBACK
		/// </summary>
		private void HandlePasswordOnEditEnd(string arg0)
		{
			HandlePasswordInputFieldsOnSubmitted(null, null);
		}

		/// <summary>
		/// This is a CALLBACK
		/// </summary>
		private void HandleConfirmPasswordOnEditEnd(string arg0)
		{
			HandleConfirmPasswordInputFieldsOnSubmitted(null, null);
		}

		/// <summary>
		/// This is a CALLBACK
		/// </summary>
		private void HandleOnSelected(object _sender, UGUIInteractionEventArgs _args)
		{
			// Selecting any field clears the current message and the error flags on all four
			// fields.
			ClearAllErrors();

			if (m_ActiveInput != null)
			{
				// Releasing the previous field starts a slide back to default. The
				// MoveToInputFieldPosition call below kills that tween and replaces it.
				HandleOnDeselected(m_ActiveInput, null);
			}

			m_ActiveInput = (UGUIInputField)_sender;

			// Each branch restores the info text and slides to that field's marker height.
			if (m_ActiveInput == m_Content.EmailInput)
			{
				m_Content.InfoLbl.text = ENTER_EMAIL_AND_PASSWORD;
				MoveToInputFieldPosition(m_Content.EmailPosition.anchoredPosition.y);
			}
			else if (m_ActiveInput == m_Content.ConfirmEmailInput)
			{
				m_Content.InfoLbl.text = ENTER_EMAIL_AND_PASSWORD;
				MoveToInputFieldPosition(m_Content.ConfirmEmailPosition.anchoredPosition.y);
			}
			else if (m_ActiveInput == m_Content.PasswordInput)
			{
				m_Content.InfoLbl.text = ENTER_EMAIL_AND_PASSWORD;
				MoveToInputFieldPosition(m_Content.PasswordPosition.anchoredPosition.y);
			}
			else if (m_ActiveInput == m_Content.ConfirmPasswordInput)
			{
				m_Content.InfoLbl.text = ENTER_EMAIL_AND_PASSWORD;
				MoveToInputFieldPosition(m_Content.ConfirmPasswordPosition.anchoredPosition.y);
			}
		}

		private void HandleOnDeselected(object _sender, UGUIInteractionEventArgs _args)
		{
			// Only a deselect from the active field resets the state. A deselect from a field that
			// a newer selection already replaced is ignored, so the panel stays where the new
			// field put it.
			if (m_ActiveInput == (_sender as UGUIInputField))
			{
				m_ActiveInput = null;
				MoveToDefaultPosition();
			}
		}


		/// <summary>
		/// Handle any on submitted behaviors
		/// </summary>
		private void HandleEmailInputFieldsOnSubmitted(object sender, UGUIInteractionEventArgs e)
		{
			// Ends editing everywhere before moving focus, so only the field activated below is in
			// edit mode.
			this.DeactivateInputs();

			ClearAllErrors();

			m_EmailAddress = m_Content.EmailInput.Input.text;

			// An empty field skips IsEmailValid and shows no message. Otherwise IsEmailValid trims
			// the text, writes it back, and reports its own error on failure.
			if (!string.IsNullOrEmpty(m_EmailAddress) && IsEmailValid())
			{
				m_Content.ConfirmEmailInput.Input.ActivateInputField();
				m_ActiveInput = m_Content.ConfirmEmailInput;
				MoveToInputFieldPosition(m_Content.ConfirmEmailPosition.anchoredPosition.y);
			}
			else
			{
				// Passing the active field always matches in HandleOnDeselected, so this clears
				// m_ActiveInput and slides back to default.
				HandleOnDeselected(m_ActiveInput, null);
			}
		}

		private void HandleConfirmEmailInputFieldsOnSubmitted(object sender, UGUIInteractionEventArgs e)
		{
			this.DeactivateInputs();

			ClearAllErrors();

			m_ConfirmEmailAddress = m_Content.ConfirmEmailInput.Input.text;

			if (m_ConfirmEmailAddress == m_EmailAddress)
			{
				m_Content.PasswordInput.Input.ActivateInputField();
				m_ActiveInput = m_Content.PasswordInput;
				MoveToInputFieldPosition(m_Content.PasswordPosition.anchoredPosition.y);
			}
			else
			{
				// An empty confirmation returns the panel to default without a message.
				if(!string.IsNullOrEmpty(m_ConfirmEmailAddress))
				{
					OutputError("Emails don't match", m_Content.ConfirmEmailInput);
				}
				
				HandleOnDeselected(m_ActiveInput, null);
			}
		}

		private void HandlePasswordInputFieldsOnSubmitted(object sender, UGUIInteractionEventArgs e)
		{
			this.DeactivateInputs();

			ClearAllErrors();

			m_Password = m_Content.PasswordInput.Input.text;

			// IsPasswordValid trims the text and requires at least six characters, reporting its
			// own error. An empty field skips that check silently.
			if (!string.IsNullOrEmpty(m_Password) && IsPasswordValid())
			{
				ClearAllErrors();

				m_Content.ConfirmPasswordInput.Input.ActivateInputField();
				m_ActiveInput = m_Content.ConfirmPasswordInput;
				MoveToInputFieldPosition(m_Content.ConfirmPasswordPosition.anchoredPosition.y);
			}
			else
			{
				HandleOnDeselected(m_ActiveInput, null);
			}
		}

		private void HandleConfirmPasswordInputFieldsOnSubmitted(object sender, UGUIInteractionEventArgs e)
		{
			this.DeactivateInputs();

			ClearAllErrors();

			m_ConfirmPassword = m_Content.ConfirmPasswordInput.Input.text;

			// An empty confirmation returns to default silently. A match goes straight to the
			// Register path, which revalidates all four fields.
			if (!string.IsNullOrEmpty(m_ConfirmPassword))
			{
				if (m_ConfirmPassword == m_Password)
				{
					HandleRegisterBtnOnClick(null, null);
				}
				else
				{
					OutputError("Passwords don't match", m_Content.PasswordInput);
					HandleOnDeselected(m_ActiveInput, null);
				}
			}
			else
			{
				HandleOnDeselected(m_ActiveInput, null);
			}
		}

		private void MoveToInputFieldPosition(float toPositionY)
		{
			// The offset that brings the given marker height to the selected height. With a
			// selected height of 100 and a marker at -250, Visuals is tweened to 350.
			var value = m_Content.InputSelectedPosition.anchoredPosition.y - toPositionY;

			// Stops any running tween on Visuals first, so only the newest one-second slide runs.
			m_Content.Visuals.DOKill();
			m_Content.Visuals.DOAnchorPosY(value, 1).SetEase(Ease.InOutQuad);
		}

		private void MoveToDefaultPosition()
		{
			m_Content.Visuals.DOKill();
			// Zero is the resting height. Every deselect and every ValidateInput run returns here.
			m_Content.Visuals.DOAnchorPosY(0, 1).SetEase(Ease.InOutQuad);
		}

		private void DeactivateInputs()
		{
			m_Content.EmailInput.Input.DeactivateInputField();
			m_Content.ConfirmEmailInput.Input.DeactivateInputField();
			m_Content.PasswordInput.Input.DeactivateInputField();
			m_Content.ConfirmPasswordInput.Input.DeactivateInputField();
		}

		protected override void DisposeSelf()
		{
			// RemoveListeners reads m_Content, so it must run before the reference is dropped.
			this.RemoveListeners();

			m_Content = null;

			base.DisposeSelf();
		}

		private void ValidateInput()
		{
			m_Content.EmailInput.Input.DeactivateInputField();
			m_Content.ConfirmEmailInput.Input.DeactivateInputField();
			m_Content.PasswordInput.Input.DeactivateInputField();
			m_Content.ConfirmPasswordInput.Input.DeactivateInputField();

			// Clearing first resets m_IsError, so only the checks in this run can set it.
			ClearAllErrors();

			MoveToDefaultPosition();

			// Checks run in form order and stop at the first failure, so at most one message is
			// shown. Each check trims its field and writes the trimmed text back.
			if (!IsEmailValid())
				return;

			if (!IsConfirmEmailValid())
				return;

			if (!IsPasswordValid())
				return;

			if (!IsConfirmPasswordValid())
				return;
		}

		//IsValid will both validate and try to outputerrors, if an error occurs
		private bool IsEmailValid()
		{
			m_EmailAddress = m_Content.EmailInput.Input.text;
			m_EmailAddress = m_EmailAddress.Trim();
			m_Content.EmailInput.Input.text = m_EmailAddress;

			Regex emailRegex = new Regex(@"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$");

			//Is the field empty? Do not try to send.
			if (m_EmailAddress == string.Empty)
			{
				ClearAllErrors();
				OutputError("Please enter a valid email address", m_Content.EmailInput);
				return false;
			}

			//Is the text an email of the correct format
			if (!emailRegex.IsMatch(m_EmailAddress))
			{
				ClearAllErrors();
				OutputError("Please enter a valid email address", m_Content.EmailInput);
				return false;
			}

			return true;
		}

		private bool IsConfirmEmailValid()
		{
			m_ConfirmEmailAddress = m_Content.ConfirmEmailInput.Input.text;
			m_ConfirmEmailAddress = m_ConfirmEmailAddress.Trim();
			m_Content.ConfirmEmailInput.Input.text = m_ConfirmEmailAddress;

			// Both sides are trimmed. m_EmailAddress comes from IsEmailValid, which ValidateInput
			// always runs just before this.
			if (m_ConfirmEmailAddress != m_EmailAddress)
			{
				ClearAllErrors();
				OutputError("Please enter matching confirmation email", m_Content.ConfirmEmailInput);
				return false;
			}

			return true;
		}

		private bool IsPasswordValid()
		{
			m_Password = m_Content.PasswordInput.Input.text;
			m_Password = m_Password.Trim();
			m_Content.PasswordInput.Input.text = m_Password;

			// Length is counted after trimming. For example, "  abc12 " becomes "abc12", which has
			// five characters and fails.
			if (m_Password == string.Empty || m_Password.Length < 6)
			{
				ClearAllErrors();
				OutputError("Please enter a valid password", m_Content.PasswordInput);
				return false;
			}

			return true;
		}

		private bool IsConfirmPasswordValid()
		{
			m_ConfirmPassword = m_Content.ConfirmPasswordInput.Input.text;
			m_ConfirmPassword = m_ConfirmPassword.Trim();
			m_Content.ConfirmPasswordInput.Input.text = m_ConfirmPassword;

			// Compared with the trimmed password that IsPasswordValid stored just before.
			if (m_ConfirmPassword != m_Password)
			{
				ClearAllErrors();
				OutputError("Please enter matching confirmation password", m_Content.ConfirmPasswordInput);
				return false;
			}

			return true;
		}

		private void OutputError(string errorMsg, params UGUIInputField[] _inputs)
		{
			// Swaps the info label for the error label. Every field passed in gets HasError set,
			// and the params form lets a caller flag several at once.
			m_IsError = true;
			m_Content.ErrorLbl.text = errorMsg;
			m_Content.ErrorLbl.gameObject.SetActive(true);
			m_Content.InfoLbl.gameObject.SetActive(false);

			for(int i = 0; i < _inputs.Length; ++i)
			{
				var item = _inputs[i];
				item.HasError = true;
			}
		}

		private void ClearErrorOutput()
		{
			// Reverses OutputError's label swap and flag but leaves each field's HasError alone.
			// ClearAllErrors resets those.
			m_IsError = false;
			m_Content.ErrorLbl.gameObject.SetActive(false);
			m_Content.InfoLbl.gameObject.SetActive(true);
			m_Content.ErrorLbl.text = string.Empty;
		}

		private void ClearAllErrors()
		{
			this.ClearErrorOutput();

			// Rebuilt on each call from the current content references.
			UGUIInputField[] LINE_INPUTS = new UGUIInputField[] { m_Content.EmailInput, m_Content.ConfirmEmailInput, m_Content.PasswordInput, m_Content.ConfirmPasswordInput};
			for(int i = 0; i < LINE_INPUTS.Length; ++i)
			{
				var item = LINE_INPUTS[i];
				item.HasError = false;
			}
		}
	}
}
