/*
 * Keeps tumbling balls bouncing by giving a fresh random push on every wall collision until
 * StopBlast turns tumbling off.
 */
using Altetia.Core;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class LottoPhysicsWalls : KMonoBehaviour
    {
		////////////////////////////////////////////////////
		// Functions
		////////////////////////////////////////////////////
		#region Functions
		public void OnCollisionEnter2D(Collision2D _collision)
		{
			var ball = _collision.gameObject.GetComponent<LottoPhysicsBall>();
			if (ball != null && ball.IsTumbling)
			{
				ball.ApplyTumbleForce();
			}
		}
		#endregion
    }
}
