/*
 * Wraps UGUI event system data so it can travel through standard EventHandler events.
 */
using System;
using UnityEngine.EventSystems;

namespace Altetia.UGUI.Controls
{
	public class UGUIInteractionEventArgs : EventArgs
	{
		public BaseEventData EventData;

		public UGUIInteractionEventArgs (BaseEventData _eventData)
		{
			EventData = _eventData;
		}
	}
}
