/*
 * Spins a transform about its z axis once per frame, driven by an update handle created in Awake.
 * Play attaches the frame handler and Stop detaches it.
 */
using UnityEngine;
using Altetia.Core;
using Altetia.DelayedExecution;
using System;

namespace Altetia.TK2D.UIControl {
	public class ActivityIndicator : AbstractUIControl
	{
		[SerializeField]
		public Transform RotationTransform;

		[SerializeField]
		public float RotationDegreesPerSecond = -1080;

		private UpdateHandle m_UpdateHandle;

        public override void Awake()
        {
            base.Awake();
            if (m_UpdateHandle == null)
            {
                m_UpdateHandle = UpdateHandle.Create("Activity Indicator " + name);
            }
        }

		/// <summary>
		/// Each call adds another handler, so two Plays without a Stop double the spin rate.
		/// </summary>
		public void Play ()
		{
			m_UpdateHandle.OnUpdate += HandleOnUpdate;
		}
		public void Stop ()
		{
			m_UpdateHandle.OnUpdate -= HandleOnUpdate;
		}

		private void HandleOnUpdate(object sender, System.EventArgs e)
		{

			// Scaling by frame time keeps the rate per second, so the default -1080 gives three
			// full turns each second.
			RotationTransform.Rotate (0, 0, RotationDegreesPerSecond * Time.deltaTime);

		}

		protected override void DisposeSelf ()
		{
			Stop ();

			if (m_UpdateHandle != null) {
				m_UpdateHandle.Dispose ();
				m_UpdateHandle = null;
			}

			base.DisposeSelf ();
		}
	}
}
