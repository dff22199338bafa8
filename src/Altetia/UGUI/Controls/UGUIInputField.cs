namespace Altetia.UGUI.Controls {
    /// <summary>
    /// Unity adds these components whenever this one is added, so Awake can read the Image colour
    /// without checking for a missing component.
    /// </summary>
    [UnityEngine.RequireComponent(typeof(TMPro.TMP_InputField))]
    [UnityEngine.RequireComponent(typeof(UnityEngine.UI.Image))]
    [UnityEngine.RequireComponent(typeof(UnityEngine.RectTransform))]
    /// <summary>An extension for a <see cref="TMPro.TMP_InputField"/>.</summary>
    public class UGUIInputField : UGUIInteractiveObject, UnityEngine.EventSystems.ISubmitHandler {
        /// <summary>Gets or sets a value indicating whether the input field has an error.</summary>
        public bool HasError {
            get => m_HasError;
            set {
                m_HasError =  value;

                // The setter can run before Awake has cached the image. The check lets it store
                // the flag then, and the colour is applied on the next set.
                if (m_TopLevelImage != null) {
                    m_TopLevelImage.color = m_HasError ? m_ErrorColor : m_DefaultColor;
                }
            }
        }
        /// <summary>Gets the input field component that can be accessed directly.</summary>
        public TMPro.TMP_InputField Input {
            get {
                // The field is fetched lazily so callers can use Input before or after Awake. The
                // required component keeps this lookup from returning null once attached.
                if (m_Input == null) {
                    m_Input = GetComponent<TMPro.TMP_InputField>();
                }

                return m_Input;
            }
        }

        /// <summary>Provides inspector colors for when the field has an error.</summary>
        [UnityEngine.Header("Colors")]
        [UnityEngine.SerializeField]
        private UnityEngine.Color m_ErrorColor;

        /// <summary>Holds the default color of the attached image component.</summary>
        private UnityEngine.Color m_DefaultColor;
        /// <summary>Holds the component image's active color.</summary>
        private UnityEngine.Color m_ActiveColor;

        /// <summary>The attached image from the input field.</summary>
        private UnityEngine.UI.Image m_TopLevelImage;
        /// <summary>Whether the input has an applied error status.</summary>
        private bool m_HasError;

        /// <summary>Raised when the field is submitted.</summary>
        public event System.EventHandler<UGUIInteractionEventArgs> OnSubmitted;
        
        /// <summary>The field component that requires direct access. Attached to the same game object as this component.</summary>
        private TMPro.TMP_InputField m_Input;

        /// <summary>The update handle for managing updates to detect submit events for the field.</summary>
        private Altetia.DelayedExecution.UpdateHandle m_UpdateHandle;
        
        /// <inheritdoc/>
        public override void Awake() {
            base.Awake();

            // first check for any attached image components
            m_TopLevelImage = GetComponent<UnityEngine.UI.Image>();
            // Both colours start from the image's inspector colour, captured before any warning
            // tint is applied.
            m_DefaultColor = m_TopLevelImage.color;
            m_ActiveColor = m_TopLevelImage.color;

            // subscribe to selection events
            OnSelected += HandleOnSelected;
            OnDeselected += HandleOnDeselected;

            // create the update request that detects for key presses and submission
            m_UpdateHandle = Altetia.DelayedExecution.UpdateHandle.Create($"UGUI Text Input {name}");
        }

        /// <summary>Handles the input being deselected.</summary>
        /// <param name="_sender">The object invoking the method.</param>
        /// <param name="_args">The event arguments associated with the event.</param>
        private void HandleOnDeselected(object _sender, UGUIInteractionEventArgs _args) {
            m_TopLevelImage.color = m_DefaultColor;
            // Key polling stops once the field loses selection, so Tab or Enter pressed elsewhere
            // is not reported as this field's submission.
            m_UpdateHandle.OnUpdate -= HandleOnUpdate;
        }

        /// <summary>Handles the input being selected.</summary>
        /// <param name="_sender">The object invoking the method.</param>
        /// <param name="_args">The event arguments associated with the event.</param>
        private void HandleOnSelected(object _sender, UGUIInteractionEventArgs _args) {
            // Picking the field clears any warning first. The next line then writes the picked
            // colour over the default colour the setter just applied.
            HasError = false;
            m_TopLevelImage.color = m_ActiveColor;

            // Removing before adding keeps exactly one subscription even if select is raised twice
            // without a deselect between. One key press then submits only once.
            m_UpdateHandle.OnUpdate -= HandleOnUpdate;
            m_UpdateHandle.OnUpdate += HandleOnUpdate;
        }

        /// <summary>Handler for the update request.</summary>
        /// <param name="_sender">The object invoking the method.</param>
        /// <param name="_args">The event arguments associated with the event.</param>
        private void HandleOnUpdate(object _sender, System.EventArgs _args) {
            // listen for (enter / return) and (tab) key presses
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Tab) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.KeypadEnter) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return)) {
                // dispatch a submit event
                OnSubmit(null);
            }
        }

        /// <inheritdoc/>
        public void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData) {
            // cancel any tab listening
            m_UpdateHandle.OnUpdate -= HandleOnUpdate;

            // dispatch the submission
            OnSubmitted.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        /// <inheritdoc/>
        protected override void DisposeSelf() {
            // Dispose may run more than once. Nulling the handle makes later calls skip it.
            if (m_UpdateHandle != null) {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            // Listeners are cleared before the base clears its own, so every reference this object
            // holds to subscribers is dropped.
            OnSubmitted = null;

            base.DisposeSelf();
        }
    }
}
