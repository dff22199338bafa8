// Stand-in for 2D Toolkit's sprite animation (tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip, tk2dSpriteAnimationFrame).
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
}

/// <summary>
/// A named run of frames played at fps, looping or once.
/// </summary>
[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name = string.Empty;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

/// <summary>
/// A library of clips.
/// </summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	/// <summary>The clip named _name, or null.</summary>
	public tk2dSpriteAnimationClip GetClipByName(string _name)
	{
		return Array.Find(clips, _clip => _clip != null && _clip.name == _name);
	}
}

/// <summary>
/// Plays a clip of its library on the sprite of its GameObject, one frame after another at the
/// clip's fps; a clip that plays once stops on its last frame. With playAutomatically the
/// default clip starts on Start.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField]
	private tk2dSpriteAnimation library;

	[SerializeField]
	private int defaultClipId;

	public bool playAutomatically;

	private tk2dSpriteAnimationClip m_CurrentClip;
	private float m_ClipTime;
	private bool m_Playing;

	public tk2dSpriteAnimation Library
	{
		get { return library; }
		set { library = value; }
	}

	private tk2dSpriteAnimationClip DefaultClip
	{
		get { return library != null && defaultClipId >= 0 && defaultClipId < library.clips.Length ? library.clips[defaultClipId] : null; }
	}

	/// <summary>Plays the current clip again from the start, or the default clip if none.</summary>
	public void Play()
	{
		Play(m_CurrentClip ?? DefaultClip);
	}

	public void Play(tk2dSpriteAnimationClip _clip)
	{
		m_CurrentClip = _clip;
		m_ClipTime = 0f;
		m_Playing = _clip != null && _clip.frames.Length > 0;
		ShowFrame(0);
	}

	public void Stop()
	{
		m_Playing = false;
	}

	private void Start()
	{
		if (playAutomatically)
		{
			Play(DefaultClip);
		}
	}

	private void Update()
	{
		if (!m_Playing)
		{
			return;
		}
		m_ClipTime += Time.deltaTime;
		int frame = (int)(m_ClipTime * m_CurrentClip.fps);
		int count = m_CurrentClip.frames.Length;
		if (m_CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= count)
		{
			m_Playing = false;
			frame = count - 1;
		}
		ShowFrame(frame % count);
	}

	private void ShowFrame(int _frame)
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (m_Playing && sprite != null)
		{
			tk2dSpriteAnimationFrame frame = m_CurrentClip.frames[_frame];
			if (frame != null && frame.spriteCollection != null)
			{
				sprite.SetSprite(frame.spriteCollection, frame.spriteId);
			}
		}
	}
}
