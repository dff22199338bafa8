/*
 * Two-state switch that moves its thumb to the world position of the on or off marker whenever
 * IsOn changes.
 */
using UnityEngine;

using Altetia.Core;
using Altetia.TK2D;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;


namespace Altetia.TK2D.UIControl {
    public class KToggleSwitch : AbstractUIControl
	{
		[SerializeField]
		public Transform OnStateTransform;
		[SerializeField]
		public Transform OffStateTransform;
		[SerializeField]
		public tk2dTextMesh OnLbl;
		[SerializeField]
		public tk2dTextMesh OffLbl;
		[SerializeField]
		public Transform ThumbButton;

		/// <summary>
		/// Starts at -1, which is neither on nor off, so the first assignment of either value moves
		/// the thumb. IsOn reads false until then.
		/// </summary>
		protected int m_IsOn = -1;
		public bool IsOn
		{
			get
			{
				return m_IsOn == 1 ? true : false;
			}
			set
			{
				int newState = (value == true) ? 1 : 0;
				if (m_IsOn != newState)
				{
					m_IsOn = newState;
					UpdateState ();
				}
			}
		}

		protected virtual void UpdateState ()
		{
			if (m_IsOn == 1)
			{
				ThumbButton.position = OnStateTransform.position;
			}
			else
			{
				ThumbButton.position = OffStateTransform.position;
			}
		}
	}
}
