// Stand-in for DOTween Pro's 2D Toolkit module: the DO* tweens on tk2d sprites.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensionsTk2d
	{
		public static Tweener DOFade(this tk2dBaseSprite _target, float _endValue, float _duration)
		{
			return ShortcutExtensions.AlphaTween(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);
		}

		public static Tweener DOColor(this tk2dBaseSprite _target, Color _endValue, float _duration)
		{
			return ShortcutExtensions.ColorTween(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);
		}

		/// <summary>Tweens the sprite's own scale (not the transform's).</summary>
		public static Tweener DOScale(this tk2dBaseSprite _target, Vector3 _endValue, float _duration)
		{
			return ShortcutExtensions.Vector3Tween(_target, () => _target.scale, _v => _target.scale = _v, _endValue, _duration, false);
		}
	}
}
