using System;
using UnityEngine;

namespace Altetia.Audio
{
	/// <summary>
	/// One sound the AudioManager plays: it waits out its delay, plays its clip through once per
	/// loop and completes. A loop count below zero repeats until stopped.
	/// </summary>
	public class AudioElement
	{
		private float m_Volume = 1f;
		private float m_DelayLeft;
		private float m_TimeLeft;
		private int m_LoopsLeft;

		public event EventHandler<AudioElementEventArgs> OnAudioComplete;

		internal AudioElement(string _key, int _group, AudioClip _clip, int _loops, float _delay, float _clipLength)
		{
			Key = _key;
			Group = _group;
			Clip = _clip;
			ClipLength = _clipLength;
			m_LoopsLeft = _loops;
			m_DelayLeft = _delay;
			m_TimeLeft = _clipLength;
			IsPlaying = true;
		}

		public string Key { get; private set; }

		public int Group { get; private set; }

		public AudioClip Clip { get; private set; }

		/// <summary>
		/// Seconds one pass of the clip lasts; a pass of a clip without length ends at the next
		/// update.
		/// </summary>
		public float ClipLength { get; private set; }

		public bool IsPlaying { get; private set; }

		/// <summary>
		/// The element's own volume, 0 to 1; the manager's master mute silences it on top.
		/// </summary>
		public float Volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		/// <summary>
		/// Ends the sound without raising OnAudioComplete.
		/// </summary>
		public void Stop()
		{
			IsPlaying = false;
			OnAudioComplete = null;
		}

		/// <summary>
		/// Advances the sound; returns false once it has ended, after raising OnAudioComplete if it
		/// ran to its end.
		/// </summary>
		internal bool Advance(float _deltaTime)
		{
			if (!IsPlaying)
			{
				return false;
			}

			if (m_DelayLeft > 0f)
			{
				m_DelayLeft -= _deltaTime;
				return true;
			}

			m_TimeLeft -= _deltaTime;
			if (m_TimeLeft > 0f)
			{
				return true;
			}

			if (m_LoopsLeft != 0)
			{
				if (m_LoopsLeft > 0)
				{
					m_LoopsLeft--;
				}
				m_TimeLeft += ClipLength;
				return true;
			}

			IsPlaying = false;
			EventHandler<AudioElementEventArgs> handler = OnAudioComplete;
			OnAudioComplete = null;
			if (handler != null)
			{
				handler(this, new AudioElementEventArgs(this));
			}
			return false;
		}
	}
}
