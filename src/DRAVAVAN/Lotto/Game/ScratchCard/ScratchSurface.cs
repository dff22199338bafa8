/*
 * Raises OnScratchUpdate on every pointer drag over this element; disposal drops all subscribers.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using System;
    using Altetia.Core;
    using UnityEngine.EventSystems;

    public class ScratchSurface : KMonoBehaviour, IDragHandler
    {
        public event EventHandler OnScratchUpdate;
        
        protected override void DisposeSelf()
        {
            this.OnScratchUpdate = null;

            base.DisposeSelf();
        }

        public void OnDrag(PointerEventData eventData)
        {
            this.OnScratchUpdate.Dispatch(this);
        }
    }
}
