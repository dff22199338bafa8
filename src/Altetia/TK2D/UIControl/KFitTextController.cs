/*
 * Shrinks a 2D Toolkit text mesh until its estimated bounds fit a rectangle, stepping down from
 * MaxScale toward MinScale. Start and any change to MaxScale, MinScale or FitArea request a fit.
 * The fit runs one frame later through an update handle created in Awake, and several requests
 * before then collapse into one pending call. The two scale setters clamp against each other, so
 * MinScale never exceeds MaxScale.
 */
using UnityEngine;

using Altetia.Core;
using Altetia.DelayedExecution;
using System;

namespace Altetia.TK2D.UIControl
{
	[ExecuteInEditMode]
	public class KFitTextController : KMonoBehaviour
	{
		/// <summary>
		/// Amount removed per shrink step. Going from 1.0 down to 0.5 takes about fifty steps, and
		/// each step re-commits the mesh and measures it again.
		/// </summary>
		private const float SCALE_STEP = 0.01f;

		[SerializeField]
		private float m_MaxScale = 1f;
		[SerializeField]
		private float m_MinScale = 0.5f;
		[SerializeField]
		private Rect m_FitArea = new Rect (0, 0, 1, 1);

		public float MaxScale
		{
			get
			{
				return m_MaxScale;
			}
			set
			{
				value = SanitizeMaxScaleValue (value);

				if (m_MaxScale == value)
				{
					return;
				}

				m_MaxScale = value;

				ScheduleUpdateFit ();
			}
		}

		public float MinScale
		{
			get
			{
				return m_MinScale;
			}
			set
			{
				value = SanitizeMinScaleValue (value);

				if (m_MinScale == value)
				{
					return;
				}

				m_MinScale = value;

				ScheduleUpdateFit ();
			}
		}

		public Rect FitArea
		{
			get
			{
				return m_FitArea;
			}
			set
			{
				if (m_FitArea == value)
				{
					return;
				}

				m_FitArea = value;

				ScheduleUpdateFit ();
			}
		}

		private tk2dTextMesh m_Target;

		private bool m_InternalInitialized = false;
		/// <summary>
		/// Id of the pending delayed fit; zero means no fit is pending.
		/// </summary>
		private uint m_UpdateFitCallID = 0;
		private float m_CurrentScale = 1f;
		private UpdateHandle m_UpdateHandle;

		private bool m_IsUpdateFitScheduled
		{
			get
			{
				return m_UpdateFitCallID != 0;
			}
		}

		public override void Awake ()
		{
			base.Awake ();
			InternalInit ();
		}

		private void InternalInit ()
		{
			if (m_InternalInitialized)
			{
				return;
			}

			if (m_UpdateHandle == null)
			{
				m_UpdateHandle = UpdateHandle.Create ("KFitTextController " + name);
			}

			m_Target = GetComponent<tk2dTextMesh> ();
			m_InternalInitialized = true;
		}

		public override void Start ()
		{
			ScheduleUpdateFit ();
		}

		/// <summary>
		/// While a call is pending, further requests do nothing, so a burst of changes costs one
		/// fit.
		/// </summary>
		public void ScheduleUpdateFit ()
		{
			if (m_IsUpdateFitScheduled)
			{
				return;
			}

			m_UpdateFitCallID = m_UpdateHandle.CallLaterFrames (1, UpdateFit);
		}

		private void UnScheduleUpdateFit ()
		{
			if (!m_IsUpdateFitScheduled)
			{
				return;
			}

			m_UpdateHandle.CancelCall (m_UpdateFitCallID);
			m_UpdateFitCallID = 0;
		}

		public void UpdateFit ()
		{
			// Clearing the pending call first means a direct call also cancels the scheduled one,
			// and later changes can schedule a new one.
			UnScheduleUpdateFit ();

			SetScale (m_MaxScale);

			//test for bounds
			var bounds = GetTxtBounds ();
			while (true)
			{
				// The fit passes only when both corners of the estimated bounds lie inside
				// FitArea.
				if (m_FitArea.Contains (bounds.min) && m_FitArea.Contains (bounds.max))
				{
					//in bounds
					break;
				}

				//out of bounds
				float newScale = m_CurrentScale - SCALE_STEP;
				// If the next step would fall below MinScale, the loop settles on MinScale even if
				// the text still overflows. With min 0.5 and current 0.505, the next value is
				// 0.495, so the scale snaps to 0.5.
				if (newScale >= m_MinScale)
				{
					SetScale (newScale);
					bounds = GetTxtBounds ();
				}
				else
				{
					HandleMinScaleReached ();
					break;
				}
			}
		}

		private void HandleMinScaleReached ()
		{
			SetScale (m_MinScale);
		}

		private void SetScale (float scale)
		{
			m_CurrentScale = scale;
			m_Target.scale = Vector3.one * scale;
			m_Target.Commit ();
		}

		private Bounds GetTxtBounds ()
		{
			return m_Target.GetEstimatedMeshBoundsForString (m_Target.text);
		}

		private float SanitizeMaxScaleValue (float val)
		{
			if (val < m_MinScale)
			{
				Debug.LogWarning ("Attempted to set MaxScale lower than MinScale");
				val = m_MinScale;
			}

			return val;
		}

		private float SanitizeMinScaleValue (float val)
		{
			if (val > m_MaxScale)
			{
				Debug.LogWarning ("Attempted to set MinScale higher than MaxScale");
				val = m_MaxScale;
			}

			return val;
		}

		protected override void DisposeSelf ()
		{
			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose ();
				m_UpdateHandle = null;
			}

			base.DisposeSelf ();
		}
	}
}
