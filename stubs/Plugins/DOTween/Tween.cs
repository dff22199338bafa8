// Stand-in for DOTween's Tween, Tweener and Sequence: the timeline of a tween and what it drives.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	/// <summary>
	/// A timeline: it waits its delay, then starts (capturing start values, calling OnStart) and runs
	/// its loops, calling OnUpdate each step and OnComplete once at the end. Top-level tweens are
	/// advanced by the DOTween component each frame; tweens nested in a sequence are moved by it.
	/// </summary>
	public abstract class Tween
	{
		/// <summary>Multiplies the time the tween advances each frame.</summary>
		public float timeScale = 1f;

		internal object m_Target;
		internal object m_Id;
		internal float m_Delay;
		internal float m_Duration;
		internal int m_Loops = 1;
		internal LoopType m_LoopType = LoopType.Restart;
		internal Ease m_Ease;
		internal TweenCallback m_OnStart;
		internal TweenCallback m_OnUpdate;
		internal TweenCallback m_OnComplete;
		internal bool m_IsActive = true;
		internal bool m_IsPlaying = true;
		internal Sequence m_Parent;

		private bool m_StartupDone;
		private bool m_Completed;
		private float m_DelayElapsed;
		private float m_Elapsed;

		internal Tween(Ease _ease)
		{
			m_Ease = _ease;
		}

		/// <summary>Duration of all loops; infinite loops never end.</summary>
		internal float FullDuration
		{
			get { return m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops; }
		}

		internal bool IsStarted
		{
			get { return m_StartupDone; }
		}

		internal bool IsComplete
		{
			get { return m_Completed; }
		}

		/// <summary>True when the target is an engine object that has been destroyed.</summary>
		internal bool IsTargetDestroyed
		{
			get
			{
				UnityEngine.Object target = m_Target as UnityEngine.Object;
				return !ReferenceEquals(target, null) && target == null;
			}
		}

		/// <summary>Advances a top-level tween by _dt seconds of its own time; true once complete.</summary>
		internal bool Advance(float _dt)
		{
			if (!m_StartupDone)
			{
				m_DelayElapsed += _dt;
				if (m_DelayElapsed < m_Delay)
				{
					return false;
				}
				_dt = m_DelayElapsed - m_Delay;
			}
			return Goto(m_Elapsed + _dt);
		}

		/// <summary>
		/// Moves the tween to _time seconds after its start (delay excluded) and applies it. The
		/// first call starts it up; OnComplete runs when the end is first reached. A tween killed
		/// by its own callbacks goes no further.
		/// </summary>
		internal bool Goto(float _time)
		{
			if (!m_StartupDone)
			{
				m_StartupDone = true;
				Startup();
				m_OnStart?.Invoke();
				if (!m_IsActive)
				{
					return true;
				}
			}
			float full = FullDuration;
			bool complete = _time >= full;
			m_Elapsed = complete ? full : Math.Max(0f, _time);
			int loop;
			float local;
			if (complete)
			{
				loop = m_Loops - 1;
				local = m_Duration;
			}
			else if (m_Duration <= 0f)
			{
				loop = 0;
				local = 0f;
			}
			else
			{
				loop = (int)(m_Elapsed / m_Duration);
				local = m_Elapsed - loop * m_Duration;
			}
			if (m_LoopType == LoopType.Yoyo && loop % 2 == 1)
			{
				local = m_Duration - local;
			}
			ApplyAt(local);
			m_OnUpdate?.Invoke();
			if (!m_IsActive)
			{
				return true;
			}
			if (complete && !m_Completed)
			{
				m_Completed = true;
				m_OnComplete?.Invoke();
			}
			else if (!complete)
			{
				m_Completed = false;
			}
			return complete;
		}

		/// <summary>Captures the start values; runs once, when the tween first starts.</summary>
		internal abstract void Startup();

		/// <summary>Applies the tween at _position seconds into the current loop.</summary>
		internal abstract void ApplyAt(float _position);

		/// <summary>Stops the tween for good; nested tweens go with their sequence.</summary>
		internal virtual void Deactivate()
		{
			m_IsActive = false;
		}
	}

	/// <summary>
	/// A tween that drives one value from its start to its end value.
	/// </summary>
	public abstract class Tweener : Tween
	{
		internal Tweener()
			: base(Ease.OutQuad)
		{
		}

		internal override void ApplyAt(float _position)
		{
			ApplyEased(EaseManager.Evaluate(m_Ease, m_Duration > 0f ? _position / m_Duration : 1f));
		}

		internal abstract void ApplyEased(float _t);
	}

	/// <summary>
	/// Drives a value of type T through a getter and a setter. The start value is read when the
	/// tween starts (unless fixed); _makeEnd, if given, derives the end value from the start value.
	/// </summary>
	internal sealed class TweenerCore<T> : Tweener
	{
		private readonly DOGetter<T> m_Getter;
		private readonly DOSetter<T> m_Setter;
		private readonly Func<T, T, float, T> m_Lerp;
		private readonly Func<T, T> m_MakeEnd;
		private T m_StartValue;
		private T m_EndValue;

		internal TweenerCore(object _target, DOGetter<T> _getter, DOSetter<T> _setter, T _startValue, T _endValue, float _duration, Func<T, T, float, T> _lerp, Func<T, T> _makeEnd = null)
		{
			m_Target = _target;
			m_Getter = _getter;
			m_Setter = _setter;
			m_StartValue = _startValue;
			m_EndValue = _endValue;
			m_Duration = _duration;
			m_Lerp = _lerp;
			m_MakeEnd = _makeEnd;
		}

		internal override void Startup()
		{
			if (m_Getter != null)
			{
				m_StartValue = m_Getter();
			}
			if (m_MakeEnd != null)
			{
				m_EndValue = m_MakeEnd(m_StartValue);
			}
		}

		internal override void ApplyEased(float _t)
		{
			if (!IsTargetDestroyed)
			{
				m_Setter(m_Lerp(m_StartValue, m_EndValue, _t));
			}
		}
	}

	/// <summary>
	/// A timeline of nested tweens and callbacks placed at positions in time. Its own ease maps its
	/// time before the nested tweens see it.
	/// </summary>
	public sealed class Sequence : Tween
	{
		private sealed class Item
		{
			public float Position;
			public Tween Tween;
			public TweenCallback Callback;
		}

		private readonly List<Item> m_Items = new List<Item>();
		private float m_LastPosition = -1f;

		internal Sequence()
			: base(Ease.Linear)
		{
		}

		/// <summary>
		/// Places _tween at _position (plus its own delay, which becomes part of its position) and
		/// takes it out of the top-level tweens.
		/// </summary>
		internal void InsertTween(float _position, Tween _tween)
		{
			_position += _tween.m_Delay;
			_tween.m_Delay = 0f;
			_tween.m_Parent = this;
			if (_tween.m_Loops < 0)
			{
				_tween.m_Loops = 1;
			}
			m_Duration = Math.Max(m_Duration, _position + _tween.FullDuration);
			AddItem(new Item { Position = _position, Tween = _tween });
		}

		internal void AddCallback(float _position, TweenCallback _callback)
		{
			m_Duration = Math.Max(m_Duration, _position);
			AddItem(new Item { Position = _position, Callback = _callback });
		}

		internal void AddInterval(float _interval)
		{
			m_Duration += _interval;
		}

		private void AddItem(Item _item)
		{
			int index = m_Items.Count;
			while (index > 0 && m_Items[index - 1].Position > _item.Position)
			{
				index--;
			}
			m_Items.Insert(index, _item);
		}

		internal override void Startup()
		{
		}

		/// <summary>
		/// Moves every nested tween that has been reached to its own time, in order of position, and
		/// calls the callbacks whose position was passed since the last step.
		/// </summary>
		internal override void ApplyAt(float _position)
		{
			float position = m_Duration > 0f ? EaseManager.Evaluate(m_Ease, _position / m_Duration) * m_Duration : _position;
			float from = Math.Min(m_LastPosition, position);
			float to = Math.Max(m_LastPosition, position);
			m_LastPosition = position;
			foreach (Item item in m_Items.ToArray())
			{
				if (!m_IsActive)
				{
					return;
				}
				if (item.Callback != null)
				{
					if (item.Position > from && item.Position <= to)
					{
						item.Callback();
					}
				}
				else if (item.Tween.m_IsActive && (position >= item.Position || item.Tween.IsStarted))
				{
					float time = Math.Min(Math.Max(position - item.Position, 0f), item.Tween.FullDuration);
					if (!item.Tween.IsComplete || time < item.Tween.FullDuration)
					{
						item.Tween.Goto(time);
					}
				}
			}
		}

		internal override void Deactivate()
		{
			base.Deactivate();
			foreach (Item item in m_Items)
			{
				item.Tween?.Deactivate();
			}
		}
	}
}
