/*
 * Makes an object wander around its starting local position and z rotation until Stop snaps it
 * back and halts updates. It moves in fixed per-frame steps toward random nearby targets. Each
 * target lies within m_maxDriftDistance of the start and within m_maxDriftRotation degrees of the
 * start angle.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class RandomDriftBehaviour : MonoBehaviour
	{
		#region Private Variables

		private Vector3 m_originalPos;
		private float m_originalRot;

		private Vector3 m_stepVector;
		private float m_rotStep;
		private int m_stepsToTargetRemaining;

		private bool m_ShouldUpdate;

		#endregion

		#region Inspector Variables

		[SerializeField]
		private float m_driftSpeed = 0.0005f;

		[SerializeField]
		private float m_maxDriftDistance = 0.05f;

		[SerializeField]
		private float m_maxDriftRotation = 2.5f;

		#endregion

		#region MonoBehaviour

		void Awake()
		{
			m_ShouldUpdate = true;

			m_originalPos = transform.localPosition;
			m_originalRot = transform.localRotation.eulerAngles.z;
		}

		void Start()
		{
			setNewTarget ();
		}

	    #endregion

	    #region Class Functions

	    public void Stop()
		{
			transform.localPosition = m_originalPos;
			transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, m_originalRot));
			m_ShouldUpdate = false;
		}

	    #endregion

	    #region Update

	    void Update()
		{
			if(!m_ShouldUpdate)
				return;

			if(m_stepsToTargetRemaining <= 0)
			{
				setNewTarget();
			}

			stepTowardsTarget();
		}

		void setNewTarget()
		{
			Vector3 dir = new Vector3(Random.value - 0.5f,
			                          Random.value - 0.5f,
			                          0).normalized;

			// dir is a random unit direction in the xy plane, scaled by a random fraction of the
			// maximum distance. The target can therefore fall anywhere within that radius of the
			// original position.
			Vector3 pos = dir * m_maxDriftDistance * Random.value + m_originalPos;

			Vector3 stepV = pos - transform.localPosition;

			float rot = Mathf.Repeat(m_originalRot + (Random.Range (-1f, 1f) * m_maxDriftRotation), 360f);

			m_stepVector = stepV.normalized * m_driftSpeed;
			// Steps are per frame, not per second, so speed follows the frame rate: a distance of
			// 0.05 at 0.0005 per step takes 100 frames. Rounding up can pass the target by less
			// than one step. m_rotStep spreads the shortest-angle turn over the same number of
			// steps.
			m_stepsToTargetRemaining = (int)Mathf.Ceil(stepV.magnitude / m_driftSpeed);
			m_rotStep = Mathf.DeltaAngle(transform.localRotation.eulerAngles.z, rot) / m_stepsToTargetRemaining;

		}

		void stepTowardsTarget()
		{
			transform.localPosition = transform.localPosition + m_stepVector;
			transform.Rotate (new Vector3 (0, 0, m_rotStep));
			m_stepsToTargetRemaining--;
		}
		#endregion
	}
}
