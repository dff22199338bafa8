/*
 * One token that flies to a target. It is hidden on Awake, shown when its move actually starts
 * after the delay, and hidden again on arrival. Then it raises OnAnimateCompleted so a spawner can
 * reclaim it.
 */
using UnityEngine;
using DG.Tweening;
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
	public class TokenSpawnElement : KMonoBehaviour
	{
		#region Public Events

		public System.EventHandler OnAnimateCompleted;

		#endregion

		#region Unity and Component Methods

		public override void Awake()
		{
			base.Awake();
			
			this.gameObject.SetActive(false);
		}
		
		#endregion

		#region Public Methods

		public void AnimateTo(Vector3 _target, float _delay)
		{
			// The move always takes 1 second. With a 0.3 delay, the token appears at 0.3 seconds
			// and lands at 1.3 seconds.
			this.transform.DOMove (_target, 1.0f)
				.SetEase(Ease.InOutQuint)
				.SetDelay(_delay)
				.OnStart(OnAnimateStart)
				.OnComplete(OnAnimateComplete);
		}

		#endregion

		#region Helper Methods

		private void OnAnimateStart()
		{
			this.gameObject.SetActive(true);
		}

		private void OnAnimateComplete()
		{	
			this.gameObject.SetActive(false);
			this.OnAnimateCompleted.Dispatch(this);
		}

		#endregion

		#region Dispensable

		protected override void DisposeSelf ()
		{
			this.OnAnimateCompleted = null;
			this.transform.DOKill(false);
			base.DisposeSelf ();
		}

		#endregion
	}
}
