namespace Altetia.UGUI.Controls {
    /// <summary>Invokes events, relating to mouse input, that are dispatchable from UI elements (excluding scroll data).</summary>
    public class UGUIInteractiveObject : Altetia.Core.KMonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.ISelectHandler, UnityEngine.EventSystems.IDeselectHandler {
        /// <summary>Raised when the input is pressed down on the top layer of the object.</summary>
        public event System.EventHandler<UGUIInteractionEventArgs> OnDown;
        /// <summary>Raised when the press is released from the top layer of the object.</summary>
        public event System.EventHandler<UGUIInteractionEventArgs> OnUp;
        /// <summary>Raised when there has been a defined click action for this object.</summary>
        public event System.EventHandler<UGUIInteractionEventArgs> OnClick;
        /// <summary>Raised when the object has been selected (as a chained event from an event system object).</summary>
        public event System.EventHandler<UGUIInteractionEventArgs> OnSelected;
        /// <summary>Raised when the object has been deselected.</summary>
        public event System.EventHandler<UGUIInteractionEventArgs> OnDeselected;

        /// <inheritdoc/>
        public override void Awake() {
            base.Awake();
        }

        /// <inheritdoc/>
        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData) {
            // Each handler wraps the Unity event data, so listeners receive one argument type for
            // every interaction.
            OnDown.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        /// <inheritdoc/>
        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData) {
            OnUp.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        /// <inheritdoc/>
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) {
            OnClick.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }
        
        /// <inheritdoc/>
        public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData) {
            // Subclasses subscribe to this event rather than overriding OnSelect, which is not
            // virtual here.
            OnSelected.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        /// <inheritdoc/>
        public void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData) {
            OnDeselected.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        /// <inheritdoc/>
        protected override void DisposeSelf() {
            // Dropping all subscribers on dispose releases listeners and stops further events
            // reaching them. The base dispose runs last, after these are cleared.
            OnDown = null;
            OnUp = null;
            OnClick = null;
            OnSelected = null;
            OnDeselected = null;

            base.DisposeSelf();
        }
    }
}
