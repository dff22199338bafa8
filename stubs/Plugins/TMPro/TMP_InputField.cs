// Stand-in for TextMeshPro's TMP_InputField: a text field that holds its text and reports the end of an edit.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	/// <summary>
	/// An editable text. A press or ActivateInputField focuses it; DeactivateInputField ends the edit
	/// and, if it was focused, invokes onEndEdit with the text. The text shows in the text
	/// component, the placeholder only while the text is empty. A field whose view names no text
	/// or placeholder graphic gets them as children "Text" and "Placeholder", as TextMeshPro's
	/// template builds them.
	/// </summary>
	public class TMP_InputField : Selectable, IPointerDownHandler
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[SerializeField]
		protected TMP_Text m_TextComponent;

		[SerializeField]
		protected Graphic m_Placeholder;

		[SerializeField]
		protected string m_Text = string.Empty;

		private bool m_IsFocused;

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		public bool shouldHideMobileInput { get; set; }

		public bool isFocused
		{
			get { return m_IsFocused; }
		}

		public string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value ?? string.Empty;
				UpdateLabel();
			}
		}

		public Graphic placeholder
		{
			get { return m_Placeholder; }
			set
			{
				m_Placeholder = value;
				UpdateLabel();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (m_TextComponent == null)
			{
				m_TextComponent = CreateLabel("Text");
			}
			if (m_Placeholder == null)
			{
				m_Placeholder = CreateLabel("Placeholder");
			}
			UpdateLabel();
		}

		public void ActivateInputField()
		{
			if (IsActive() && IsInteractable())
			{
				m_IsFocused = true;
			}
		}

		public void DeactivateInputField()
		{
			if (!m_IsFocused)
			{
				return;
			}
			m_IsFocused = false;
			onEndEdit.Invoke(m_Text);
		}

		public virtual void OnPointerDown(PointerEventData _eventData)
		{
			ActivateInputField();
		}

		private TMP_Text CreateLabel(string _name)
		{
			GameObject label = new GameObject(_name);
			label.transform.SetParent(transform, false);
			return label.AddComponent<TextMeshProUGUI>();
		}

		private void UpdateLabel()
		{
			if (m_TextComponent != null)
			{
				m_TextComponent.text = m_Text;
			}
			if (m_Placeholder != null)
			{
				m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
			}
		}
	}
}
