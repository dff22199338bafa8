/*
 * Shows and hides the button by scaling it over 0.4 seconds with overshoot easing.
 */
using UnityEngine;
using Altetia.TK2D.UIControl;
using Altetia.TK2D.Interaction;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class MinigameButton : BaseLottoBlastButton
	{
		[SerializeField]
		public GameObject Particles;

		public void Hide()
		{
			this.transform.DOScale(Vector3.zero, 0.4f)
				.SetEase(Ease.InBack)
				.OnComplete(OnHidden);
		}

		private void OnHidden()
		{
			// The particles switch off only after the shrink ends, so they stay visible while the
			// button scales down.
			this.Particles.SetActive(false);
		}

		public void Show()
		{
			this.Particles.SetActive(true);
			this.transform.DOScale(Vector3.one, 0.4f)
				.SetEase(Ease.OutBack);
		}
	}
}
