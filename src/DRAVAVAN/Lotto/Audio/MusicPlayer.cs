/*
 * Plays one music track at a time in a fixed audio group, optionally fading its volume up from
 * zero. It raises OnActiveMusicFadeInComplete when the track reaches full volume or, with no fade,
 * right away. Starting a track stops and unhooks the previous one. When the active track
 * completes, HandleOnAudioComplete plays the same key again without a fade, so the track repeats
 * and the event is raised again each time until StopActiveTrack or disposal.
 */
using System;
using Altetia.Audio;
using Altetia.Core;
using UnityEngine;
using DG.Tweening;

namespace DRAVAVAN.Lotto.Audio
{
	public class MusicPlayer : KAbstractDisposable
	{
		//--------------------------------------
		// PUBLIC EVENTS
		//--------------------------------------

		public event EventHandler OnActiveMusicFadeInComplete;

		//--------------------------------------
		// PRIVATE VARIABLES
		//--------------------------------------

		private AudioElement m_ActiveTrack;
		private AudioManager m_AudioManager;
		private string m_ActiveTrackKey;
		private int m_AudioGroup;

		//--------------------------------------
		// INITIALIZATION
		//--------------------------------------

		public MusicPlayer(AudioManager _audioManager, int _group)
		{
			m_AudioManager = _audioManager;
			m_AudioGroup = _group;
		}

		//--------------------------------------
		// PUBLIC METHODS
		//--------------------------------------

		public AudioElement PlayTrack(string _key, float _fadeInTime = 0f, Ease _ease = Ease.Linear)
		{
			if (m_ActiveTrack != null)
			{
				// Unhooking before stopping means a completion event from the old track can no
				// longer restart playback.
				m_ActiveTrack.OnAudioComplete -= HandleOnAudioComplete;
				m_ActiveTrack.Stop();
			}

			m_ActiveTrackKey = _key;
			m_ActiveTrack = m_AudioManager.Play(_key, m_AudioGroup, -1);
			m_ActiveTrack.OnAudioComplete += HandleOnAudioComplete;

			if(_fadeInTime > 0f)
			{
				m_ActiveTrack.Volume = 0f;

				// The element is captured locally so the fade keeps targeting this track even
				// after m_ActiveTrack is replaced.
				AudioElement track = m_ActiveTrack;
				DOTween.To(() => { return track.Volume; }, x => track.Volume = x, 1f, _fadeInTime).SetEase(_ease).OnComplete(OnActiveMusicFadeIn);
			}
			else
			{
				OnActiveMusicFadeInComplete.Dispatch(this);
			}

			return m_ActiveTrack;
		}

		//--------------------------------------
		// EVENT HANDLERS
		//--------------------------------------

		void HandleOnAudioComplete (object sender, AudioElementEventArgs e)
		{
			// StopActiveTrack then clears m_ActiveTrack, so PlayTrack starts fresh instead of
			// stopping the finished element again.
			e.Element.OnAudioComplete -= HandleOnAudioComplete;

			StopActiveTrack();
			PlayTrack(m_ActiveTrackKey);
		}

		public void StopActiveTrack()
		{
			if (m_ActiveTrack != null)
			{
				m_ActiveTrack.OnAudioComplete -= HandleOnAudioComplete;
				m_ActiveTrack.Stop();
				m_ActiveTrack = null;
			}
		}

		//--------------------------------------
		// PRIVATE METHODS
		//--------------------------------------

		private void OnActiveMusicFadeIn()
		{
			OnActiveMusicFadeInComplete.Dispatch(this);
		}

		//--------------------------------------
		// PROTECTED METHODS
		//--------------------------------------

		protected override void DisposeSelf()
		{
			StopActiveTrack();
			base.DisposeSelf();
		}
	}
}
