/*
 * Text field that shows typed text on a TextMeshPro label and collects it through the platform
 * touch keyboard. A press, or a call to Interact, takes focus, marks the field selected,
 * subscribes a per-frame handler and opens the keyboard. The handler copies keyboard text into
 * InputText and raises OnChange; when the keyboard finishes it raises OnEnterPressed and clears
 * focus. Every change to InputText, IsPassword or AllowedCharacters reruns validation, which
 * filters characters, masks passwords, trims the display to fit, and refreshes state, cursor and
 * visible children.
 */
using UnityEngine;
using TMPro;

using Altetia.Core;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;
using System;
using System.Text.RegularExpressions;

namespace Altetia.TK2D.UIControl
{
    public class KTextInput : AbstractUIControl
    {
		public event EventHandler<EventArgs> OnChange;
		public event EventHandler<EventArgs> OnEnterPressed;		

        [SerializeField]
        public GameObject NormalState;
		[SerializeField]
		public GameObject SelectedState;
		[SerializeField]
		public GameObject DisabledState;

		[SerializeField]
		public TextMeshPro InputTextField;
		[SerializeField]
		public TextMeshPro PromptTextField;

		[SerializeField]
		public GameObject Cursor;
		[SerializeField]
		public float CursorOffset;

		[SerializeField]
		public KSimpleButton ClearBtn;

		[SerializeField]
		public Transform InputEndBounds;

		[SerializeField]
		public TouchScreenKeyboardType SoftKeyboardType;
		[SerializeField]
		public bool ShowOSInputFieldOnSoftKeyboard;

		[SerializeField]
		private bool m_IsPassword = false;

		[SerializeField]
		private string m_AllowedCharacters = string.Empty;


		private UpdateHandle m_UpdateHandle;

		private float m_InputWidth;
		/// <summary>
		/// Space available for the displayed text, measured in Awake from the label to
		/// InputEndBounds. Height is negated so an end marker below the label gives a positive
		/// value.
		/// </summary>
		private float m_InputHeight;

		private bool m_IsInitialized = false;
		/// <summary>
		/// Set when Interact runs before Start, so the press is replayed once initialization
		/// finishes.
		/// </summary>
		private bool m_ShouldInteractImmediately = false;
        private bool m_IsSelected = false;

		private TouchScreenKeyboard m_TouchKeyboard;
		private bool m_IsAlert = false;
		private bool m_UseAutoCorrection = false;
		private bool m_IsMultiline = false;

		private string m_InputText;
		public string InputText
		{
			get
			{
				return m_InputText;
			}
			set
			{
				if (value != m_InputText)
				{
					m_InputText = value;
					ValidateInputText ();
				}
			}
		}

		public bool IsPassword
		{
			get
			{
				return m_IsPassword;
			}
			set
			{
				if (value != m_IsPassword)
				{
					m_IsPassword = value;
					ValidateInputText ();
				}
			}
		}

		public string AllowedCharacters
		{
			get
			{
				return m_AllowedCharacters;
			}
			set
			{
				if (value != m_AllowedCharacters)
				{
					m_AllowedCharacters = value;
					ValidateInputText ();
				}
			}
		}

		public override void Awake()
        {
            base.Awake ();

			if (m_UpdateHandle == null)
			{
				m_UpdateHandle = UpdateHandle.Create ("KTextInput " + name);
			}

			m_InputWidth = InputEndBounds.localPosition.x - InputTextField.transform.localPosition.x;
			m_InputHeight = -(InputEndBounds.localPosition.y - InputTextField.transform.localPosition.y);

            //start off in the hide state in case it was left showing in editor		
			HideState (NormalState);
			HideState (SelectedState);
			HideState (DisabledState);

			if (ClearBtn != null)
			{
				ClearBtn.OnPressed += HandleClearBtnOnPressed;
				ClearBtn.OnFocusGained += HandleClearBtnOnFocusGained;
			}
		}

		public void Interact ()
		{
			if (!m_IsInitialized)
			{
				m_ShouldInteractImmediately = true;
			}
			else
			{
				HandleOnPressed (null);			
			}
		}

		private void HandleClearBtnOnFocusGained (object _sender, InteractionEventArgs _args)
		{
			// Hands focus back to this field when the clear button gains it.
			InteractionManager.Instance.FocusObject = this;
		}

		private void HandleClearBtnOnPressed (object _sender, InteractionEventArgs _args)
		{
			InputText = string.Empty;

			OnChange.Dispatch (this, new EventArgs ());

			// Closing and reopening restarts the keyboard with the now empty text.
			CloseTouchKeyboard ();
			OpenTouchKeyboard ();
		}

        public override void Start()
        {
			base.Start ();

			// RefreshState reads the text length, so InputText must not be null. Assigning it here
			// also runs the first validation.
			if (InputText == null)
			{
				InputText = string.Empty;
			}

			m_IsInitialized = true;

			if (m_ShouldInteractImmediately)
			{
				m_ShouldInteractImmediately = false;
				HandleOnPressed (null);
			}
        }

		private void ValidateInputText ()
		{
			if (m_InputText == null)
			{
				return;
			}

			if (m_AllowedCharacters != string.Empty)
			{
				// Allowed characters go inside a regex character class, so ranges work: "0-9"
				// turns "a1b2" into "12".
				Regex invalidCharacterRegex = new Regex ("[^" + m_AllowedCharacters + "]");
				m_InputText = invalidCharacterRegex.Replace (m_InputText, string.Empty);		
			}

			string txt = string.Empty;
			if (m_IsPassword)
			{
				// PadRight on an empty string gives one asterisk per character, so "abc" shows as
				// "***".
				txt = txt.PadRight (m_InputText.Length, '*');
			}
			else
			{
				txt = m_InputText;
			}

			InputTextField.text = txt;
			InputTextField.ForceMeshUpdate ();

			// Drops characters from the front until the rendered text fits both limits, so long
			// input shows its end. Only the display is trimmed; the stored text stays whole.
			while (InputTextField.GetComponent<Renderer> ().bounds.size.x > m_InputWidth || InputTextField.GetComponent<Renderer> ().bounds.size.y > m_InputHeight)
			{
				if (txt.Length > 0)
				{
					txt = txt.Substring (1, txt.Length - 1);
					InputTextField.text = txt;
					InputTextField.ForceMeshUpdate ();
				}
				else
				{
					break;
				}
			}

			RefreshState ();
		}

		protected override void RefreshState ()
		{
			base.RefreshState ();

			bool inText = m_InputText.Length > 0;
			Cursor.SetActive (m_IsSelected);

			if (ClearBtn != null)
			{
				ClearBtn.gameObject.SetActive (m_IsSelected);
			}

			if (PromptTextField != null)
			{
				PromptTextField.gameObject.SetActive (!inText);
				InputTextField.gameObject.SetActive (inText);
			}
			else
			{
				InputTextField.gameObject.SetActive (true);
			}

            if (IsEnabled)
            {
				if (m_IsSelected)
                {
                    ShowState(SelectedState);
                }
                else
                {
					ShowState (NormalState);
                }
            }
            else
            {				
                ShowState(DisabledState);
            }

			RefreshCursorPosition ();
        }

		private void RefreshCursorPosition ()
		{
			// Starts from half the rendered text width. Left-aligned text doubles it to the full
			// width, right-aligned text sets it to zero, and other alignments keep half.
			float offset = InputTextField.GetComponent<Renderer> ().bounds.extents.x;
			TextAlignmentOptions txtAlign = InputTextField.alignment;

			// With no text the cursor sits at the label origin plus CursorOffset.
			if (m_InputText == string.Empty)
			{
				offset = 0.0f;
			}

			switch (txtAlign)
			{
				case TextAlignmentOptions.TopLeft:
				case TextAlignmentOptions.Left:
				case TextAlignmentOptions.BottomLeft:
					offset *= 2;
					break;

				case TextAlignmentOptions.TopRight:
				case TextAlignmentOptions.Right:
				case TextAlignmentOptions.BottomRight:
					offset *= 0;
					break;
			}

			var cursorTransform = Cursor.transform.localPosition;
			cursorTransform.x = InputTextField.transform.localPosition.x + offset + CursorOffset;
			Cursor.transform.localPosition = cursorTransform;
		}

        protected override void HandleOnFocusLost()
        {
			//check for clear button focus
			if (InteractionManager.Instance.FocusObject != ClearBtn || (InteractionManager.Instance.FocusObject == null && ClearBtn == null))
			{
				m_IsSelected = false;
				m_UpdateHandle.OnUpdate -= HandleOnUpdate;

				RefreshState ();
				CloseTouchKeyboard ();
			}
		}

        protected override void HandleOnPressed (InteractionState _state)
        {
            // Presses while the field is already selected are ignored, so the frame handler is
            // never subscribed twice.
            if (!m_IsSelected)
            {
				InteractionManager.Instance.FocusObject = this;
				m_IsSelected = true;
				m_UpdateHandle.OnUpdate += HandleOnUpdate;

				RefreshState ();
				OpenTouchKeyboard ();
            }
        }

		private void HandleOnUpdate (object _sender, EventArgs _e)
		{
			string txt = m_InputText;
			bool inputChanged = false;
			// While the keyboard is open its text is copied every frame and OnChange fires every
			// frame, even with no edit. The InputText setter skips validation when the text is
			// unchanged.
			if (m_TouchKeyboard != null && !m_TouchKeyboard.done && m_TouchKeyboard.active)
			{
				txt = m_TouchKeyboard.text;
				inputChanged = true;
			}

			if (inputChanged)
			{
				InputText = txt;
				OnChange.Dispatch (this, new EventArgs ());
			}

			if (m_TouchKeyboard != null && m_TouchKeyboard.done)
			{
				OnEnterPressed.Dispatch (this, new EventArgs ());

				InteractionManager.Instance.FocusObject = null;
			}
		}

		private void OpenTouchKeyboard ()
		{
			// hideInput is a static setting, so it affects every keyboard opened afterwards, not
			// just this one.
			TouchScreenKeyboard.hideInput = !ShowOSInputFieldOnSoftKeyboard;
			m_TouchKeyboard = TouchScreenKeyboard.Open (
				m_InputText, 
				SoftKeyboardType, 
				m_UseAutoCorrection, 
				m_IsMultiline, 
				m_IsPassword, 
				m_IsAlert, 
				PromptTextField != null ? PromptTextField.text : null);
		}

		private void CloseTouchKeyboard ()
		{
			// A keyboard that has already finished is left alone; only an open one is deactivated
			// and released.
			if (m_TouchKeyboard != null && !m_TouchKeyboard.done)
			{
				m_TouchKeyboard.active = false;
				m_TouchKeyboard = null;
			}
		}

        protected override void DisposeSelf()
        {
			if (ClearBtn != null)
			{
				ClearBtn.OnPressed -= HandleClearBtnOnPressed;
			}

			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.OnUpdate -= HandleOnUpdate;
				m_UpdateHandle.Dispose ();
				m_UpdateHandle = null;
			}

			CloseTouchKeyboard ();

			// Clearing the events drops all subscribers so this control no longer holds references
			// to them.
			OnEnterPressed = null;
			OnChange = null;
			
			base.DisposeSelf();
        }
    }
}
