/*
 * Displays a star that is either achieved or not, labelled with its blasts-per-star count. Show
 * plays a chained animation: it scales the star up to 1.1, spins the active star a full turn,
 * scales back to 1, and then raises OnShowAnimationCompleted. Each step starts from the previous
 * tween's completion callback, so the whole run takes about 1.3 seconds.
 */
using UnityEngine;
using Altetia.Core;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class StarAchievedElement : KMonoBehaviour
	{
		#region Editor Fields

		[SerializeField]
		public GameObject ActiveStar;
		[SerializeField]
		public GameObject InactiveStar;
		[SerializeField]
		public tk2dTextMesh ActiveBlastsLbl;
		[SerializeField]
		public tk2dTextMesh InactiveBlastsLbl;

		#endregion

		#region Public Events

		public System.EventHandler OnShowAnimationCompleted;
		
		#endregion

		#region Public Methods

		public void SetInitialState(bool _isActive, int _blastsPerStar)
		{
			this.ActiveStar.SetActive(_isActive);
			this.ActiveBlastsLbl.gameObject.SetActive(_isActive);
			this.InactiveStar.SetActive(!_isActive);
			this.InactiveBlastsLbl.gameObject.SetActive(!_isActive);

			// Both labels get the same text, so a change of state needs no relabelling. For
			// example, 1500 gives "1,500" above "Blasts".
			string blastsText = _blastsPerStar.ToString("N0") + "\nBlasts";
			this.InactiveBlastsLbl.text = 
				this.ActiveBlastsLbl.text = blastsText;
		}

		public void Show()
		{
			this.transform.DOScale(new Vector3(1.1f, 1.1f, 1.0f), 0.4f)
				.SetEase(Ease.InOutBack)
				.OnComplete(SpinStar);
		}

		private void SpinStar()
		{
			var targetRot = new Vector3(0.0f,
			                            0.0f,
			                            -360.0f);
			// WorldAxisAdd adds -360 degrees around z to the current rotation, making one full
			// turn.
			this.ActiveStar.transform.DOLocalRotate(targetRot,
			                                        0.5f,
			                                        RotateMode.WorldAxisAdd)
				.SetEase(Ease.InOutExpo)
					.OnComplete(CompleteShow);
		}

		private void CompleteShow()
		{
			this.transform.DOScale(Vector3.one, 0.4f)
				.SetEase(Ease.InOutBack)
					.OnComplete(NotifyAnimationComplete);
		}

		#endregion

		#region Helper Methods

		private void NotifyAnimationComplete()
		{
			this.OnShowAnimationCompleted.Dispatch(this);
		}

		#endregion

		#region Dispensable

		protected override void DisposeSelf ()
		{
			this.OnShowAnimationCompleted = null;

			// Killing the tweens without completing them drops their pending OnComplete callbacks,
			// so no later step runs on a disposed star.
			this.ActiveStar.transform.DOKill(false);
			this.transform.DOKill(false);

			base.DisposeSelf ();
		}

		#endregion
	}
}
