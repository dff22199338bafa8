/*
 * Slides an error panel's visuals in from above and out below with DOTween. Each subclass must
 * assign ContentVisuals once its prefab is ready, before PlayIn runs.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public abstract class AbstractErrorController : BaseLottoUGUIController
	{
		protected RectTransform ContentVisuals;

		public AbstractErrorController(string contentGroupID, string contentPrefabID, params string[] contentRequiredLibraries) : base(contentGroupID, contentPrefabID, contentRequiredLibraries)
		{

		}

		protected override void PlayIn()
		{
			ContentVisuals.anchoredPosition = new Vector2(0.0f, 900.0f);

			ContentVisuals.DOKill();
			// Overshoots slightly at 0 (OutBack) and reports completion through PlayInComplete.
			ContentVisuals.DOAnchorPosY(0.0f, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);
		}

		protected override void PlayOut()
		{
			ContentVisuals.DOKill();
			ContentVisuals.DOAnchorPosY(-900.0f, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);
		}

		protected override void DisposeSelf()
		{
			ContentVisuals = null;

			base.DisposeSelf();
		}


	}

}
