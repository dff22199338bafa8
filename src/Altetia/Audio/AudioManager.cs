using System;
using System.Collections.Generic;
using Altetia.AssetManagement;
using Altetia.Core;
using Altetia.DelayedExecution;
using UnityEngine;

namespace Altetia.Audio
{
	/// <summary>
	/// Plays sounds by their asset key in numbered groups and advances them every frame. The clip
	/// comes from the loaded asset libraries; a key no loaded library holds plays without a clip.
	/// Clips carry no length here, so each pass of a sound lasts until the next frame.
	/// </summary>
	public class AudioManager : KAbstractDisposable
	{
		private UpdateHandle m_UpdateHandle;
		private List<AudioElement> m_ActiveElements;
		private HashSet<int> m_MutedGroups;

		public AudioManager()
		{
			m_ActiveElements = new List<AudioElement>();
			m_MutedGroups = new HashSet<int>();
			m_UpdateHandle = UpdateHandle.Create("Audio Manager");
			m_UpdateHandle.OnUpdate += HandleOnUpdate;
		}

		/// <summary>
		/// Silences every sound while set; the sounds keep running.
		/// </summary>
		public bool IsMasterMuted
		{
			get;
			set;
		}

		/// <summary>
		/// Silences, or lets be heard again, every sound of _group; the sounds keep running.
		/// </summary>
		public void SetGroupMuted(int _group, bool _muted)
		{
			if (_muted)
			{
				m_MutedGroups.Add(_group);
			}
			else
			{
				m_MutedGroups.Remove(_group);
			}
		}

		public bool IsGroupMuted(int _group)
		{
			return m_MutedGroups.Contains(_group);
		}

		/// <summary>
		/// Starts the sound for _key in _group after _delay seconds. _loops counts the extra passes,
		/// so 0 plays it once; below zero it repeats until stopped. _onComplete runs when it ends.
		/// </summary>
		public AudioElement Play(string _key, int _group = -1, int _loops = 0, float _delay = 0f, EventHandler<AudioElementEventArgs> _onComplete = null)
		{
			AudioElement element = new AudioElement(_key, _group, FindClip(_key), _loops, _delay, 0f);
			if (_onComplete != null)
			{
				element.OnAudioComplete += _onComplete;
			}
			m_ActiveElements.Add(element);
			return element;
		}

		/// <summary>
		/// Plays _key unless it, or any key of _uniqueKeys, is playing already; then the playing
		/// element is returned and nothing new starts.
		/// </summary>
		public AudioElement PlayUnique(string _key, int _group = -1, int _loops = 0, float _delay = 0f, EventHandler<AudioElementEventArgs> _onComplete = null, string[] _uniqueKeys = null)
		{
			foreach (AudioElement element in m_ActiveElements)
			{
				if (element.IsPlaying && (element.Key == _key || (_uniqueKeys != null && Array.IndexOf(_uniqueKeys, element.Key) >= 0)))
				{
					return element;
				}
			}
			return Play(_key, _group, _loops, _delay, _onComplete);
		}

		private static AudioClip FindClip(string _key)
		{
			try
			{
				return AssetManager.Instance.GetManagedAsset<AudioClip>(_key);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void HandleOnUpdate(object _sender, EventArgs _e)
		{
			// A copy is advanced, since completion handlers may start new sounds.
			AudioElement[] elements = m_ActiveElements.ToArray();
			foreach (AudioElement element in elements)
			{
				if (!element.Advance(Time.deltaTime))
				{
					m_ActiveElements.Remove(element);
				}
			}
		}

		protected override void DisposeSelf()
		{
			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			foreach (AudioElement element in m_ActiveElements)
			{
				element.Stop();
			}
			m_ActiveElements.Clear();

			base.DisposeSelf();
		}
	}
}
