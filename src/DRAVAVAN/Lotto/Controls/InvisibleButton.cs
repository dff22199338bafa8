/*
 * A UI Graphic that draws nothing but still receives pointer input. OnPopulateMesh clears the
 * mesh, and Raycast always reports a hit, so the area the event system tests stays clickable. Each
 * pointer callback wraps its PointerEventData in UGUIInteractionEventArgs and forwards it through
 * the matching event.
 */
using Altetia.UGUI.Controls;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.Controls
{
    public class InvisibleButton : UnityEngine.UI.Graphic, 
                                    IPointerClickHandler, 
                                    IPointerDownHandler, 
                                    IPointerUpHandler, 
                                    IDragHandler
    {
        public event EventHandler<UGUIInteractionEventArgs> OnDown;
        public event EventHandler<UGUIInteractionEventArgs> OnUp;
        public event EventHandler<UGUIInteractionEventArgs> OnClick;
        public event EventHandler<UGUIInteractionEventArgs> OnDragging;

        public override bool Raycast(Vector2 sp, Camera eventCamera)
        {
            // Overrides the base test so every point the raycaster checks against this graphic
            // counts as a hit.
            return true;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            OnDown.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            OnUp.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }

        public void OnDrag(PointerEventData eventData)
        {
            OnDragging.Dispatch(this, new UGUIInteractionEventArgs(eventData));
        }
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // An empty vertex list renders nothing, while the Graphic still takes part in
            // raycasting.
            vh.Clear();
        }

    }
}
