/*
 * Gives modal controllers a shared vertical slide animation on the RectTransform that a subclass
 * stores in ContentVisuals. PlayIn lifts the panel 900 units above its resting anchored Y and
 * eases it back with an overshoot, then calls PlayInComplete. PlayOut eases the panel to an
 * anchored Y of -900 and then calls PlayOutComplete. DisposeSelf stops any running tween before it
 * releases the reference.
 */
using UnityEngine;
using Altetia.UGUI.Controls;
using Altetia.DelayedExecution;
using Altetia.Command;
using Altetia.Util;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public abstract class AbstractModalController : BaseLottoUGUIController
	{
		#region CONST
		#endregion
		
		#region VARS
		#endregion

		#region PROPS
		/// <summary>
		/// Subclasses must set this before PlayIn runs, because PlayIn, PlayOut and DisposeSelf all
		/// use it without a null check.
		/// </summary>
		protected RectTransform ContentVisuals;
		#endregion

		#region EVENTS
		#endregion

		/// ==========================================
		/// Class Init
		/// ==========================================
		#region CLASS INIT
		public AbstractModalController(string contentGroupID, string contentPrefabID, params string[] contentRequiredLibraries) : base(contentGroupID, contentPrefabID, contentRequiredLibraries)
		{
		}
		#endregion

		/// ==========================================
		/// Core Functionality
		/// ==========================================
		#region CORE FUNCTIONALITY
		protected override void PlayIn()
		{
			// The resting Y is read before the offset is added. For example, a panel resting at 0
			// jumps to 900 and tweens back to 0.
			float targetY = ContentVisuals.anchoredPosition.y;
			ContentVisuals.anchoredPosition += new Vector2(0f, 900f);
			// Any earlier in or out tween on the panel is stopped first, so it cannot fight this
			// one.
			ContentVisuals.DOKill();
			ContentVisuals
				.DOAnchorPosY(targetY, 0.5f)
				.SetEase(Ease.OutBack)
				.OnComplete(PlayInComplete);
		}
		protected override void PlayInComplete()
		{
			base.PlayInComplete();
		}
		protected override void PlayOut()
		{
			ContentVisuals.DOKill();
			ContentVisuals
				.DOAnchorPosY(-900f, 0.5f)
				.SetEase(Ease.InBack)
				.OnComplete(PlayOutComplete);
		}
		#endregion

		/// ==========================================
		/// Dispose
		/// ==========================================
		#region DISPOSE
		protected override void DisposeSelf()
		{
			ContentVisuals.DOKill();
			ContentVisuals = null;
			base.DisposeSelf();
		}
		#endregion
	}
}
