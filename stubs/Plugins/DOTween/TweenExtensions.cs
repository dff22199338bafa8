// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions: chained settings, sequence building and control.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T _t, Ease _ease) where T : Tween
		{
			_t.m_Ease = _ease;
			return _t;
		}

		/// <summary>Gives the tween an id that DOTween.Kill finds it by.</summary>
		public static T SetId<T>(this T _t, object _id) where T : Tween
		{
			_t.m_Id = _id;
			return _t;
		}

		public static T SetTarget<T>(this T _t, object _target) where T : Tween
		{
			_t.m_Target = _target;
			return _t;
		}

		/// <summary>Waits _delay seconds before starting; inside a sequence it shifts the tween's position.</summary>
		public static T SetDelay<T>(this T _t, float _delay) where T : Tween
		{
			_t.m_Delay = _delay;
			return _t;
		}

		/// <summary>-1 loops forever; 0 counts as 1.</summary>
		public static T SetLoops<T>(this T _t, int _loops) where T : Tween
		{
			_t.m_Loops = _loops < -1 ? -1 : (_loops == 0 ? 1 : _loops);
			return _t;
		}

		public static T SetLoops<T>(this T _t, int _loops, LoopType _loopType) where T : Tween
		{
			_t.m_LoopType = _loopType;
			return _t.SetLoops(_loops);
		}

		/// <summary>Called when the tween starts, after its delay.</summary>
		public static T OnStart<T>(this T _t, TweenCallback _action) where T : Tween
		{
			_t.m_OnStart = _action;
			return _t;
		}

		public static T OnUpdate<T>(this T _t, TweenCallback _action) where T : Tween
		{
			_t.m_OnUpdate = _action;
			return _t;
		}

		public static T OnComplete<T>(this T _t, TweenCallback _action) where T : Tween
		{
			_t.m_OnComplete = _action;
			return _t;
		}

		/// <summary>Adds _t after the sequence's current end.</summary>
		public static Sequence Append(this Sequence _s, Tween _t)
		{
			_s.InsertTween(_s.m_Duration, _t);
			return _s;
		}

		public static Sequence Insert(this Sequence _s, float _atPosition, Tween _t)
		{
			_s.InsertTween(_atPosition, _t);
			return _s;
		}

		public static Sequence AppendInterval(this Sequence _s, float _interval)
		{
			_s.AddInterval(_interval);
			return _s;
		}

		public static Sequence AppendCallback(this Sequence _s, TweenCallback _callback)
		{
			_s.AddCallback(_s.m_Duration, _callback);
			return _s;
		}

		public static Sequence InsertCallback(this Sequence _s, float _atPosition, TweenCallback _callback)
		{
			_s.AddCallback(_atPosition, _callback);
			return _s;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>Stops the tween for good; with _complete it first jumps to its end and completes.</summary>
		public static void Kill(this Tween _t, bool _complete = false)
		{
			DOTween.KillTween(_t, _complete);
		}

		/// <summary>Holds the tween where it is; it stays alive until killed.</summary>
		public static T Pause<T>(this T _t) where T : Tween
		{
			_t.m_IsPlaying = false;
			return _t;
		}
	}
}
