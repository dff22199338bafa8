/*
 * Blinks a light overlay by fading its on-image in and out.
 */
using UnityEngine;
using UnityEngine.UI;

using Altetia.Core;

using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class PowerPrizeMenuLightElement : KMonoBehaviour
	{
		[SerializeField]
		private Image 					LightImage;
		[SerializeField]
		private Image 					LightImageOn;

		public override void Awake()
		{
			LightImageOn.enabled = false;
		}

		public void PlayIn(float delay)
		{
			LightImageOn.enabled = true;
			LightImageOn.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

			LightImageOn.DOKill();
			// Loops forever (-1) back and forth; the delay lets several lights start out of step.
			LightImageOn.DOFade(1.0f, 0.5f).SetDelay(delay).SetEase(Ease.InOutFlash).SetLoops(-1, LoopType.Yoyo);
		}

		public void PlayOut()
		{
			LightImageOn.DOKill();
			// Fades out once; the on-image stays enabled at zero alpha.
			LightImageOn.DOFade(0.0f, 0.5f).SetEase(Ease.InOutFlash);
		}

		public void DOKill()
		{
			LightImageOn.DOKill();
		}

		protected override void DisposeSelf()
		{
			LightImageOn.DOKill();
		}
	}
}
