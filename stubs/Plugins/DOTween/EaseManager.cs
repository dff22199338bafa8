// Stand-in for DOTween's EaseManager: the ease curves (Penner's equations, DOTween's flash).
using UnityEngine;

namespace DG.Tweening.Core
{
	/// <summary>
	/// Maps a linear progress in 0..1 to the eased progress. Back eases overshoot past 0 and 1.
	/// </summary>
	public static class EaseManager
	{
		private const float OVERSHOOT = 1.70158f;

		public static float Evaluate(Ease _ease, float _t)
		{
			switch (_ease)
			{
				case Ease.InQuad:
					return _t * _t;
				case Ease.OutQuad:
					return -_t * (_t - 2f);
				case Ease.InOutQuad:
					return _t < 0.5f ? 2f * _t * _t : -1f + (4f - 2f * _t) * _t;
				case Ease.InOutQuint:
					return _t < 0.5f ? 16f * _t * _t * _t * _t * _t : 1f + 16f * Mathf.Pow(_t - 1f, 5f);
				case Ease.InExpo:
					return _t <= 0f ? 0f : Mathf.Pow(2f, 10f * (_t - 1f));
				case Ease.OutExpo:
					return _t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * _t);
				case Ease.InOutExpo:
					if (_t <= 0f || _t >= 1f)
					{
						return _t <= 0f ? 0f : 1f;
					}
					return _t < 0.5f ? 0.5f * Mathf.Pow(2f, 10f * (2f * _t - 1f)) : 0.5f * (2f - Mathf.Pow(2f, -10f * (2f * _t - 1f)));
				case Ease.InBack:
					return _t * _t * ((OVERSHOOT + 1f) * _t - OVERSHOOT);
				case Ease.OutBack:
					_t -= 1f;
					return _t * _t * ((OVERSHOOT + 1f) * _t + OVERSHOOT) + 1f;
				case Ease.InOutBack:
					return InOutBack(_t * 2f);
				case Ease.InBounce:
					return 1f - OutBounce(1f - _t);
				case Ease.OutBounce:
					return OutBounce(_t);
				case Ease.InOutFlash:
					return InOutFlash(_t, OVERSHOOT);
				default:
					return _t;
			}
		}

		private static float InOutBack(float _t)
		{
			float s = OVERSHOOT * 1.525f;
			if (_t < 1f)
			{
				return 0.5f * (_t * _t * ((s + 1f) * _t - s));
			}
			_t -= 2f;
			return 0.5f * (_t * _t * ((s + 1f) * _t + s) + 2f);
		}

		private static float OutBounce(float _t)
		{
			if (_t < 1f / 2.75f)
			{
				return 7.5625f * _t * _t;
			}
			if (_t < 2f / 2.75f)
			{
				_t -= 1.5f / 2.75f;
				return 7.5625f * _t * _t + 0.75f;
			}
			if (_t < 2.5f / 2.75f)
			{
				_t -= 2.25f / 2.75f;
				return 7.5625f * _t * _t + 0.9375f;
			}
			_t -= 2.625f / 2.75f;
			return 7.5625f * _t * _t + 0.984375f;
		}

		/// <summary>
		/// Flashes back and forth _flashes times (the overshoot, as DOTween uses it), each flash an
		/// in-out quad: odd flashes run forwards, even ones backwards.
		/// </summary>
		private static float InOutFlash(float _t, float _flashes)
		{
			int step = Mathf.Max(1, Mathf.CeilToInt(_t * _flashes));
			float stepDuration = 1f / _flashes;
			float time = _t - stepDuration * (step - 1);
			float dir = step % 2 != 0 ? 1f : -1f;
			if (dir < 0f)
			{
				time -= stepDuration;
			}
			time = time * dir / (stepDuration * 0.5f);
			if (time < 1f)
			{
				return 0.5f * time * time;
			}
			time -= 1f;
			return -0.5f * (time * (time - 2f) - 1f);
		}
	}
}
