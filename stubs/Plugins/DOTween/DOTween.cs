// Stand-in for DOTween's DOTween class and its hidden update component: creates, runs and kills tweens.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Entry point of the tween engine. Tweens are driven each frame by a DOTweenComponent on a
	/// "[DOTween]" object that survives scene loads, created with the first tween.
	/// </summary>
	public static class DOTween
	{
		private static readonly List<Tween> sz_Tweens = new List<Tween>();
		private static DOTweenComponent sz_Component;

		public static Tweener To(DOGetter<float> _getter, DOSetter<float> _setter, float _endValue, float _duration)
		{
			return Track(new TweenerCore<float>(null, _getter, _setter, 0f, _endValue, _duration, LerpFloat));
		}

		public static Tweener To(DOGetter<int> _getter, DOSetter<int> _setter, int _endValue, float _duration)
		{
			return Track(new TweenerCore<int>(null, _getter, _setter, 0, _endValue, _duration, (_a, _b, _t) => (int)Math.Round(_a + (_b - _a) * (double)_t)));
		}

		/// <summary>A tween of a value that only has a setter, from _startValue to _endValue.</summary>
		public static Tweener To(DOSetter<float> _setter, float _startValue, float _endValue, float _duration)
		{
			return Track(new TweenerCore<float>(null, null, _setter, _startValue, _endValue, _duration, LerpFloat));
		}

		public static Sequence Sequence()
		{
			return Track(new Sequence());
		}

		/// <summary>
		/// Kills the running top-level tweens whose target or id is _target; with _complete they first jump
		/// to their end and complete. Returns how many were killed; a null target kills none.
		/// </summary>
		public static int Kill(object _target, bool _complete = false)
		{
			int count = 0;
			if (_target == null)
			{
				return count;
			}
			foreach (Tween tween in sz_Tweens.ToArray())
			{
				if (tween.m_IsActive && tween.m_Parent == null && (ReferenceEquals(tween.m_Target, _target) || Equals(tween.m_Id, _target)))
				{
					KillTween(tween, _complete);
					count++;
				}
			}
			return count;
		}

		internal static float LerpFloat(float _a, float _b, float _t)
		{
			return _a + (_b - _a) * _t;
		}

		internal static T Track<T>(T _tween) where T : Tween
		{
			if (sz_Component == null)
			{
				sz_Tweens.Clear();
				GameObject host = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(host);
				sz_Component = host.AddComponent<DOTweenComponent>();
			}
			sz_Tweens.Add(_tween);
			return _tween;
		}

		internal static void KillTween(Tween _tween, bool _complete)
		{
			if (_tween == null || !_tween.m_IsActive)
			{
				return;
			}
			if (_complete && !_tween.IsComplete && !float.IsInfinity(_tween.FullDuration))
			{
				_tween.Goto(_tween.FullDuration);
			}
			_tween.Deactivate();
		}

		/// <summary>
		/// One frame: each playing top-level tween advances by _deltaTime times its timeScale. Tweens
		/// on destroyed targets and tweens that fail are killed, the failure logged.
		/// </summary>
		internal static void Update(float _deltaTime)
		{
			foreach (Tween tween in sz_Tweens.ToArray())
			{
				if (!tween.m_IsActive || !tween.m_IsPlaying || tween.m_Parent != null)
				{
					continue;
				}
				if (tween.IsTargetDestroyed)
				{
					tween.Deactivate();
					continue;
				}
				try
				{
					if (tween.Advance(_deltaTime * tween.timeScale))
					{
						tween.Deactivate();
					}
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: a tween failed and was killed: " + e);
					tween.Deactivate();
				}
			}
			sz_Tweens.RemoveAll(_tween => !_tween.m_IsActive || _tween.m_Parent != null);
		}
	}
}

namespace DG.Tweening.Core
{
	/// <summary>
	/// The hidden component that runs the tweens each frame.
	/// </summary>
	public class DOTweenComponent : MonoBehaviour
	{
		private void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}
}
