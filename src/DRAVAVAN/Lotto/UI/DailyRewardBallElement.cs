/*
 * One ball in the daily reward row, showing a chip amount. If marked active, its highlighted ball
 * pops in after a delay and raises OnAnimateInComplete when the pop finishes. SetData must come
 * before Show. Show returns 1 when it starts the animation and 0 for an inactive ball, so callers
 * can count how many completion events will follow.
 */
using System;
using Altetia.Core;
using Altetia.TK2D;
using UnityEngine;
using DG.Tweening;
using Altetia.Util;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class DailyRewardBallElement : KMonoBehaviour
	{
		#region INSPECTOR

		[Header ("GameObjects")]
		[SerializeField]
		public GameObject ActiveBall;

		[Header ("Transforms")]
		[SerializeField]
		public Transform ActiveBallTransform;
		
		[Header ("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro DayLbl;
		
		[SerializeField]
		public TMPro.TextMeshPro ChipsLbl;
		
		[SerializeField]
		public TMPro.TextMeshPro ActiveDayLbl;


		#endregion
		
		#region EVENT HANDLER
		
		public event EventHandler OnAnimateInComplete;
		
		#endregion

		#region MEMBER VARIABLES

		private int m_Chips;
		private bool m_IsActive;
		private float m_Delay;		

		#endregion

		#region LIFECYCLE

		public DailyRewardBallElement ()
		{
		}

		public override void Awake()
		{
			base.Awake();
			ActiveBall.SetActive(false);
            // Starting at zero scale lets Show grow the ball from nothing to full size.
            ActiveBallTransform.localScale = Vector3.zero;
		}

        public void SetData(int _chips, bool _isActive, float _delay)
        {
			m_Chips = _chips;
			m_IsActive = _isActive;
			m_Delay = _delay;
			ChipsLbl.text = m_Chips.ToString("N0");
        }

		public int Show()
		{
			if (!m_IsActive)
			{
				return 0;
			}
			ActiveBall.SetActive (true);
			// Any running tween on the transform is killed first, so calling Show again restarts
			// the pop instead of stacking a second tween.
			ActiveBallTransform.DOKill ();
			ActiveBallTransform.DOScale (1, 0.5f).SetEase (Ease.OutBack).SetDelay (m_Delay).OnComplete (HandleActiveBallOnComplete);
			return 1;

		}

		private void HandleActiveBallOnComplete()
		{

			OnAnimateInComplete.Dispatch(this);
		}

		protected override void DisposeSelf()
		{
			//need to make send sure to set the event handler to null
			//because it is not nulled automatically when disposed
			//just like native c#th event model 
			//that means the object will stay in memory
			OnAnimateInComplete = null;
	
			ActiveBallTransform.DOKill ();

			base.DisposeSelf();
		}

		#endregion

	}
}
