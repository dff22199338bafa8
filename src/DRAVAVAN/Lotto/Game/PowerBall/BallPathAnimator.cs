/*
 * Moves a ball RectTransform along a recorded list of path nodes, one update tick at a time.
 * Positions are scaled from an 877 by 616 design space to the current view. Start subscribes to an
 * UpdateHandle, and each tick advances two nodes. When the next step would pass the end, it stops,
 * snaps to the last node and dispatches OnComplete. Stop unsubscribes and disposes the handle, and
 * disposal calls Stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Altetia.Core;
using Altetia.DelayedExecution;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
	public class BallPathAnimator : KAbstractDisposable
	{
		//Events
		public event EventHandler OnComplete;

        //The original width/height of the design ball path JSON 
        Rect m_OriginalViewSize = new Rect(0, 0, 877, 616);

        RectTransform m_Ball;
        List<BallPathNodeVO> m_BallPath;
        int m_BallPathLength;
        UpdateHandle m_Handle;
        bool m_IsRunning;
        Vector3 m_BallPosition = new Vector3();
        int m_Index;

        //For scaling the ball path to device screen sizes
        float m_Scale;
        Vector2 m_Offset;

        public BallPathAnimator(RectTransform ball, BallPathVO pathVO, Rect viewSize)
        {
            Debug.Log($"{viewSize}: ");

            m_Ball = ball;
            m_BallPath = pathVO.Path;
			m_BallPathLength = m_BallPath.Count;

            // Only height sets the scale. For example, a view 1232 high gives a scale of 2.
            m_Scale = viewSize.height / m_OriginalViewSize.height;
            // Shifts the origin from the view's centre to its top-left corner. For example, a 1000
            // by 1232 view gives (-500, 616).
            m_Offset = new Vector2(-viewSize.width / 2, viewSize.height / 2);
        }
        			
		public void Start()
		{
			// Stops a second call from subscribing another handle while one is active.
			if (m_IsRunning) {
				return;
			}

			m_IsRunning = true;
			m_Handle = UpdateHandle.Create("BallPathAnimator");
			m_Handle.OnUpdate += HandleOnUpdate;
		}

		public void Stop()
		{
			m_IsRunning = false;

			if (m_Handle != null) {
				m_Handle.OnUpdate -= HandleOnUpdate;
				m_Handle.Dispose ();
				m_Handle = null;
			}
		}

		protected override void DisposeSelf()
		{
			Stop();
			base.DisposeSelf ();
		}

		void HandleOnUpdate(object sender, EventArgs e)
		{
            // Every other node is skipped. With 10 nodes, indices 2, 4, 6 and 8 are shown; at 8, 8
            // + 2 is not less than 10, so the run completes.
            if (m_Index + 2 < m_BallPathLength)
            {
				UpdateBall(m_BallPath[m_Index += 2]);
			} else {
				Stop ();
				CompleteAnimation ();
			}
		}

		void CompleteAnimation()
		{
			// The last node is applied here because stepping by two can skip it, as with index 9
			// in a 10-node path.
			UpdateBall (m_BallPath[m_BallPathLength - 1]);
			OnComplete.Dispatch(this);
		}

        private void UpdateBall(BallPathNodeVO node)
        {
            m_BallPosition.Set(node.X * m_Scale + m_Offset.x, node.Y * m_Scale + m_Offset.y, 0f);
            m_Ball.anchoredPosition = m_BallPosition;
            m_Ball.localRotation = Quaternion.Euler(0, 0, node.Angle);
        }
	}
}
