// Stand-in for DOTween's ShortcutExtensions: the DO* tweens on Transform and Material, and DOKill.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Each shortcut wraps the target's property in getter and setter lambdas and hands them to the
	/// float, Vector2, Vector3 or colour helpers below, which register a TweenerCore with DOTween;
	/// the start value is read when the tween starts, not when it is made. Snapping wraps the
	/// setter to round each component. Rotations and paths bring their own interpolation: Fast
	/// rotation derives its end angles from the start, and a path puts the start position before
	/// the waypoints on first use, then moves at an even pace over the summed straight-line segment
	/// lengths. DOKill goes through DOTween.Kill.
	/// </summary>
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform _target, Vector3 _endValue, float _duration, bool _snapping = false)
		{
			return Vector3Tween(_target, () => _target.position, _v => _target.position = _v, _endValue, _duration, _snapping);
		}

		public static Tweener DOLocalMove(this Transform _target, Vector3 _endValue, float _duration, bool _snapping = false)
		{
			return Vector3Tween(_target, () => _target.localPosition, _v => _target.localPosition = _v, _endValue, _duration, _snapping);
		}

		public static Tweener DOLocalMoveX(this Transform _target, float _endValue, float _duration, bool _snapping = false)
		{
			return FloatTween(_target, () => _target.localPosition.x, _x =>
			{
				Vector3 p = _target.localPosition;
				p.x = _x;
				_target.localPosition = p;
			}, _endValue, _duration, _snapping);
		}

		public static Tweener DOScale(this Transform _target, Vector3 _endValue, float _duration)
		{
			return Vector3Tween(_target, () => _target.localScale, _v => _target.localScale = _v, _endValue, _duration, false);
		}

		public static Tweener DOScale(this Transform _target, float _endValue, float _duration)
		{
			return _target.DOScale(new Vector3(_endValue, _endValue, _endValue), _duration);
		}

		/// <summary>
		/// Fast turns each angle the shortest way to _endValue; the Add modes rotate by _endValue from
		/// the start rotation, around the parent's axes (World) or the object's own (Local).
		/// </summary>
		public static Tweener DOLocalRotate(this Transform _target, Vector3 _endValue, float _duration, RotateMode _mode = RotateMode.Fast)
		{
			if (_mode == RotateMode.Fast)
			{
				return DOTween.Track(new TweenerCore<Vector3>(_target, () => _target.localEulerAngles, _v => _target.localRotation = Quaternion.Euler(_v), Vector3.zero, _endValue, _duration, Vector3.LerpUnclamped,
					_start => _start + new Vector3(Mathf.DeltaAngle(_start.x, _endValue.x), Mathf.DeltaAngle(_start.y, _endValue.y), Mathf.DeltaAngle(_start.z, _endValue.z))));
			}
			bool world = _mode == RotateMode.WorldAxisAdd;
			return DOTween.Track(new TweenerCore<Quaternion>(_target, () => _target.localRotation, _q => _target.localRotation = _q, Quaternion.identity, Quaternion.identity, _duration,
				(_start, _end, _t) => world ? Quaternion.Euler(_endValue * _t) * _start : _start * Quaternion.Euler(_endValue * _t)));
		}

		public static Tweener DOLocalRotateQuaternion(this Transform _target, Quaternion _endValue, float _duration)
		{
			return DOTween.Track(new TweenerCore<Quaternion>(_target, () => _target.localRotation, _q => _target.localRotation = _q, Quaternion.identity, _endValue, _duration, Quaternion.Slerp));
		}

		/// <summary>
		/// Shakes the scale by _punch and back: _vibrato swings per second, each smaller than the last,
		/// the backward ones scaled by _elasticity (0..1). Ends at the start scale.
		/// </summary>
		public static Tweener DOPunchScale(this Transform _target, Vector3 _punch, float _duration, int _vibrato = 10, float _elasticity = 1f)
		{
			int swings = Math.Max(2, (int)(_vibrato * _duration));
			return DOTween.Track(new TweenerCore<Vector3>(_target, () => _target.localScale, _v => _target.localScale = _v, Vector3.zero, _punch, _duration, (_start, _end, _t) =>
			{
				float phase = _t * swings;
				int swing = (int)phase;
				float wave = Mathf.Sin((phase - swing) * Mathf.PI) * (1f - _t);
				return _start + _end * (swing % 2 == 0 ? wave : -wave * _elasticity);
			}));
		}

		/// <summary>
		/// Moves the local position from where it is through _path's waypoints, at an even speed along
		/// straight (Linear) or curved (CatmullRom) segments.
		/// </summary>
		public static Tweener DOLocalPath(this Transform _target, Vector3[] _path, float _duration, PathType _pathType = PathType.Linear, PathMode _pathMode = PathMode.Full3D)
		{
			Vector3[] points = null;
			return DOTween.Track(new TweenerCore<Vector3>(_target, () => _target.localPosition, _v => _target.localPosition = _v, Vector3.zero, Vector3.zero, _duration, (_start, _end, _t) =>
			{
				if (points == null)
				{
					points = new Vector3[_path.Length + 1];
					points[0] = _start;
					Array.Copy(_path, 0, points, 1, _path.Length);
				}
				return EvaluatePath(points, _pathType, _t);
			}));
		}

		public static Tweener DOFloat(this Material _target, float _endValue, string _property, float _duration)
		{
			return FloatTween(_target, () => _target.GetFloat(_property), _v => _target.SetFloat(_property, _v), _endValue, _duration, false);
		}

		/// <summary>Kills the tweens whose target is _target; returns how many.</summary>
		public static int DOKill(this Component _target, bool _complete = false)
		{
			return DOTween.Kill(_target, _complete);
		}

		internal static Tweener FloatTween(object _target, DOGetter<float> _getter, DOSetter<float> _setter, float _endValue, float _duration, bool _snapping)
		{
			DOSetter<float> setter = _snapping ? (_v => _setter(Mathf.Round(_v))) : _setter;
			return DOTween.Track(new TweenerCore<float>(_target, _getter, setter, 0f, _endValue, _duration, DOTween.LerpFloat));
		}

		internal static Tweener Vector3Tween(object _target, DOGetter<Vector3> _getter, DOSetter<Vector3> _setter, Vector3 _endValue, float _duration, bool _snapping)
		{
			DOSetter<Vector3> setter = _snapping ? (_v => _setter(new Vector3(Mathf.Round(_v.x), Mathf.Round(_v.y), Mathf.Round(_v.z)))) : _setter;
			return DOTween.Track(new TweenerCore<Vector3>(_target, _getter, setter, Vector3.zero, _endValue, _duration, Vector3.LerpUnclamped));
		}

		internal static Tweener Vector2Tween(object _target, DOGetter<Vector2> _getter, DOSetter<Vector2> _setter, Vector2 _endValue, float _duration, bool _snapping)
		{
			DOSetter<Vector2> setter = _snapping ? (_v => _setter(new Vector2(Mathf.Round(_v.x), Mathf.Round(_v.y)))) : _setter;
			return DOTween.Track(new TweenerCore<Vector2>(_target, _getter, setter, Vector2.zero, _endValue, _duration, (_a, _b, _t) => _a + (_b - _a) * _t));
		}

		internal static Tweener ColorTween(object _target, DOGetter<Color> _getter, DOSetter<Color> _setter, Color _endValue, float _duration)
		{
			return DOTween.Track(new TweenerCore<Color>(_target, _getter, _setter, Color.clear, _endValue, _duration, (_a, _b, _t) => _a + (_b - _a) * _t));
		}

		/// <summary>Tweens only the alpha of a colour, leaving the other channels as they are.</summary>
		internal static Tweener AlphaTween(object _target, DOGetter<Color> _getter, DOSetter<Color> _setter, float _endValue, float _duration)
		{
			return FloatTween(_target, () => _getter().a, _a =>
			{
				Color c = _getter();
				c.a = _a;
				_setter(c);
			}, _endValue, _duration, false);
		}

		/// <summary>The point at _t (0..1 of the whole length) along the path through _points.</summary>
		private static Vector3 EvaluatePath(Vector3[] _points, PathType _pathType, float _t)
		{
			int last = _points.Length - 1;
			if (last < 1)
			{
				return _points[0];
			}
			float[] lengths = new float[last];
			float total = 0f;
			for (int i = 0; i < last; i++)
			{
				lengths[i] = Vector3.Distance(_points[i], _points[i + 1]);
				total += lengths[i];
			}
			float distance = Mathf.Clamp01(_t) * total;
			int segment = 0;
			while (segment < last - 1 && distance > lengths[segment])
			{
				distance -= lengths[segment];
				segment++;
			}
			float u = lengths[segment] > 0f ? Mathf.Clamp01(distance / lengths[segment]) : 1f;
			Vector3 p1 = _points[segment];
			Vector3 p2 = _points[segment + 1];
			if (_pathType == PathType.Linear)
			{
				return Vector3.LerpUnclamped(p1, p2, u);
			}
			Vector3 p0 = segment > 0 ? _points[segment - 1] : p1;
			Vector3 p3 = segment + 2 <= last ? _points[segment + 2] : p2;
			float u2 = u * u;
			float u3 = u2 * u;
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
		}
	}
}
