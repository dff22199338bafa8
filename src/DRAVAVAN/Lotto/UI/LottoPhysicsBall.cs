/*
 * Makes one lotto ball hop around the drum under 2D physics while tumbling is on. It gives the
 * ball a random upward push each time tumbling starts, and LottoPhysicsWalls repeats the push on
 * wall hits.
 */
using Altetia.Core;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class LottoPhysicsBall : KMonoBehaviour
    {
		////////////////////////////////////////////////////
		// Fields
		////////////////////////////////////////////////////
		#region Fields
        protected Rigidbody2D m_Body;
		#endregion
		////////////////////////////////////////////////////
		// Properties
		////////////////////////////////////////////////////
		#region Properties
		private bool m_IsTumbling;
		public bool IsTumbling
		{
			set
			{
				// Only a change to true pushes the ball. Setting false just stops
				// LottoPhysicsWalls from pushing it again.
				if (value != m_IsTumbling)
				{
					m_IsTumbling = value;
					if (m_IsTumbling)
					{
						ApplyTumbleForce();
					}
				}
			}

			get { return m_IsTumbling; }
		}
		#endregion

		////////////////////////////////////////////////////
		// Functions
		////////////////////////////////////////////////////
		#region Functions

		/// <summary>
		/// Applies a random force to the ball to make it bounce around hit other balls and hit the walls
		/// </summary>
		public void ApplyTumbleForce()
		{
			// Kinematic bodies and balls already falling get no push, so hits while dropping do
			// not stack more force.
			if (m_Body.isKinematic || m_Body.velocity.y < 0)
			{
				return;
			}
			Vector2 force;
			// Sideways force is between -100 and 100, and upward force between 300 and 600.
			force.x = UnityEngine.Random.Range(-100F, 100F);
			force.y = UnityEngine.Random.Range(300F, 600F);
			m_Body.AddForce(force);

		}

        public override void Awake()
        {
            base.Awake();
            m_Body = GetComponent<Rigidbody2D>();
            m_IsTumbling = false;
        }
		#endregion
    }
}
