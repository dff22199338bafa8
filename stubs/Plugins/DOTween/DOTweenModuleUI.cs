// Stand-in for DOTween's UI module: the DO* tweens on RectTransform, Graphic, Image, CanvasGroup and LayoutElement.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// UI shortcuts wrap the target's property in getter and setter lambdas for the
	/// ShortcutExtensions helpers, so each tween reads its start value when it first runs; fill
	/// amount is clamped to 0..1 on its end value and on each write.
	/// </summary>
	public static class DOTweenModuleUI
	{
		public static Tweener DOAnchorPos(this RectTransform _target, Vector2 _endValue, float _duration, bool _snapping = false)
		{
			return ShortcutExtensions.Vector2Tween(_target, () => _target.anchoredPosition, _v => _target.anchoredPosition = _v, _endValue, _duration, _snapping);
		}

		public static Tweener DOAnchorPosX(this RectTransform _target, float _endValue, float _duration, bool _snapping = false)
		{
			return ShortcutExtensions.FloatTween(_target, () => _target.anchoredPosition.x, _x => _target.anchoredPosition = new Vector2(_x, _target.anchoredPosition.y), _endValue, _duration, _snapping);
		}

		public static Tweener DOAnchorPosY(this RectTransform _target, float _endValue, float _duration, bool _snapping = false)
		{
			return ShortcutExtensions.FloatTween(_target, () => _target.anchoredPosition.y, _y => _target.anchoredPosition = new Vector2(_target.anchoredPosition.x, _y), _endValue, _duration, _snapping);
		}

		public static Tweener DOSizeDelta(this RectTransform _target, Vector2 _endValue, float _duration, bool _snapping = false)
		{
			return ShortcutExtensions.Vector2Tween(_target, () => _target.sizeDelta, _v => _target.sizeDelta = _v, _endValue, _duration, _snapping);
		}

		/// <summary>Tweens the alpha of any UI graphic (Image, RawImage, TextMeshProUGUI...).</summary>
		public static Tweener DOFade(this Graphic _target, float _endValue, float _duration)
		{
			return ShortcutExtensions.AlphaTween(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);
		}

		public static Tweener DOColor(this Graphic _target, Color _endValue, float _duration)
		{
			return ShortcutExtensions.ColorTween(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);
		}

		public static Tweener DOFillAmount(this Image _target, float _endValue, float _duration)
		{
			return ShortcutExtensions.FloatTween(_target, () => _target.fillAmount, _v => _target.fillAmount = Mathf.Clamp01(_v), Mathf.Clamp01(_endValue), _duration, false);
		}

		public static Tweener DOFade(this CanvasGroup _target, float _endValue, float _duration)
		{
			return ShortcutExtensions.FloatTween(_target, () => _target.alpha, _v => _target.alpha = _v, _endValue, _duration, false);
		}

		public static Tweener DOMinSize(this LayoutElement _target, Vector2 _endValue, float _duration, bool _snapping = false)
		{
			return ShortcutExtensions.Vector2Tween(_target, () => new Vector2(_target.minWidth, _target.minHeight), _v =>
			{
				_target.minWidth = _v.x;
				_target.minHeight = _v.y;
			}, _endValue, _duration, _snapping);
		}
	}
}
