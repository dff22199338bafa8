using Altetia.Core;
using Altetia.Data;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.AppMenu
{
    /// <summary>
    /// Abstract class for MenuCells
    /// </summary>
    [RequireComponent(typeof(LayoutElement))]
    public abstract class AbstractAppMenuCell : KMonoBehaviour, IPointerClickHandler
    {

        private RectTransform m_RectTransform;
        protected LayoutElement m_LayoutElement;

        /// <summary>
        /// This is the min height from the prefab, read in Awake, and every scaling step starts
        /// from it so scales do not compound.
        /// </summary>
        protected float m_OriginalMinHeight;

        private AppMenuItemVO m_Data;

        public abstract void OnPointerClick(PointerEventData eventData);

        public event EventHandler OnClick;
        public AppMenuItemVO Data
        {
            get { return m_Data; }
            set
            {
                // The handler is removed from the previous item first, so a replaced item no
                // longer updates this cell.
                if (m_Data != null)
                {
                    m_Data.Bindings.OnPropertyChanged -= HandleOnPropertyChanged;
                }

                m_Data = value;
                // The new value must not be null, because its Bindings are subscribed to straight
                // away.
                m_Data.Bindings.OnPropertyChanged += HandleOnPropertyChanged;
                // Each assignment refreshes the view immediately, which requires Awake to have run
                // so that m_LayoutElement is cached.
                UpdateData();
            }
        }

        public RectTransform rectTransform
        {
            get { return m_RectTransform; }
        }

        /* INHERITED METHODS
         * ----------------------------------------------------------------------------------------------------------------- */

        public override void Awake()
        {
            base.Awake();
            // Cache Objects.
            m_RectTransform = GetComponent<RectTransform>();
            m_LayoutElement = GetComponent<LayoutElement>();
            // The height is captured once here, so prefab values changed at runtime after Awake
            // are not picked up.
            m_OriginalMinHeight = m_LayoutElement.minHeight;
        }

        protected override void DisposeSelf()
        {
            OnClick = null;
            base.DisposeSelf();

        }

        /* PROTECTED METHODS
         * ----------------------------------------------------------------------------------------------------------------- */

        /// <summary>
        ///-Description:
        ///		Triggers when a property of the data changes and
        ///	allows us to extend this class and listen for the change.
        /// </summary>
        protected virtual void HandleOnPropertyChanged(object sender, BindingEventArgs e)
        {
        }

        /// <summary>
        ///-Description:
        ///		Updates controls affected by model change
        /// </summary>
        protected virtual void UpdateData()
        {
            UpdateScale();
        }

        /// <summary>
        ///-Description:
        ///		Updates the scale based on the data's scale.
        /// </summary>
        protected virtual void UpdateScale()
        {
            // For example, an original min height of 80 at scale 1.5 gives 120, and setting the
            // scale back to 1 restores 80.
            m_LayoutElement.minHeight = m_OriginalMinHeight * m_Data.Scale;
        }

        /// <summary>
        /// To be called in HandleOnClick (if this button uses a callback)
        /// </summary>
        protected void TriggerCallback()
        {
            // The callback is optional, and the item itself is passed to it as the argument.
            if (m_Data.Callback != null)
            {
                m_Data.Callback(m_Data);
            }
        }

        /// <summary>
        ///-Description: Dispatch the onClick EventHandler
        /// </summary>
        protected void DispatchOnClick() {
            OnClick.Dispatch(this);
        }

    }
}
