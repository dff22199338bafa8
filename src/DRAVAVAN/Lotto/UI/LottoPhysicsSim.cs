/*
 * Starts and stops tumbling for every LottoPhysicsBall under this object together. StartBlast
 * pushes each ball once, and the walls keep them moving until StopBlast.
 */
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
    public class LottoPhysicsSim : KMonoBehaviour
    {
		////////////////////////////////////////////////////
		// Fields
		////////////////////////////////////////////////////
		#region Fields
		LottoPhysicsBall[] m_Balls;
		#endregion
		////////////////////////////////////////////////////
		// Functions
		////////////////////////////////////////////////////
		#region Functions
		public override void Awake()
		{
            base.Awake();
			// Includes inactive children, so balls hidden at Awake are still switched on and off
			// by StartBlast and StopBlast.
			m_Balls = GetComponentsInChildren<LottoPhysicsBall>(true);
		}

		public void StartBlast()
		{
			for (int i = 0, count = m_Balls.Length; i < count; ++i)
			{
				var ball = m_Balls[i];
				ball.IsTumbling = true;
			}
		}

		public void StopBlast()
		{
			for (int i = 0, count = m_Balls.Length; i < count; ++i)
			{
				var ball = m_Balls[i];
				ball.IsTumbling = false;
			}
		}
		#endregion
    }
}
