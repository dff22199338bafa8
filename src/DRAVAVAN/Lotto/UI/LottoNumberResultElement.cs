/*
 * Drives one drawn-number ball in the lotto result row. It flies the ball in along a spawn path
 * and back out along the reversed path, and swaps which sprites, labels and particles are visible
 * for the win, wild, collection and token-ball states. Callers set Number and the state flags,
 * then call AnimateIn, and call Reset for the next round. Completion of each flight is reported
 * through OnAnimateInCompleted and OnAnimateOutCompleted. Two flags, m_IsAtSpawnLocation and
 * m_IsAnimating, are shared by the animations and SetState, and win effects appear only once the
 * ball has finished arriving on screen.
 */
using DG.Tweening;
using Altetia.Audio;
using Altetia.Core;
using System;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class LottoNumberResultElement : KMonoBehaviour
	{
        /// <summary>
        /// Slamming makes the active tween run at double speed; the same factor also doubles the
        /// per-index start delay in AnimateIn.
        /// </summary>
        private const float SLAM_TIME_SCALE = 2;

		///////////////////////////////////////////////
		// Fields
		///////////////////////////////////////////////
		#region Fields

		[SerializeField]
		[Header("GameObjects")]
		public GameObject CollectionOverlaySP;

		[SerializeField]
		public GameObject WildSP;

		[SerializeField]
		public GameObject WildOverlaySP;

		[SerializeField]
		public GameObject WinSP;

		[SerializeField]
		public GameObject NormalSP;

		[SerializeField]
		public GameObject WinInOrderSP;

        [SerializeField]
		public GameObject TokenBallSP;

		[SerializeField]
		[Header("TextMeshPros")]
		public TextMeshPro WildLbl;

		[SerializeField]
		public TextMeshPro WinLbl;

		[SerializeField]
		public TextMeshPro NormalLbl;

		[SerializeField]
		public TextMeshPro CollectionLbl;

		[SerializeField]
		public TextMeshPro WinInOrderLbl;

        [SerializeField]
		public TextMeshPro TokenBallLbl;

		[Header("ParticleSystems")]
		[SerializeField]
		public ParticleSystem WildParticles;

		[SerializeField]
		public ParticleSystem WinInOrderParticles;

        [SerializeField]
		public ParticleSystem TokenBallParticles;

        [SerializeField]
		[Header("Elements")]
		public TokenSpawnerElement TokenSpawnerElement;

		public EventHandler OnAnimateOutCompleted;

		public EventHandler OnAnimateInCompleted;
		
		/// <summary>
		/// Number 0 is treated as a wild ball and is labelled "W" instead of a digit.
		/// </summary>
		private int m_Number;
		private bool m_IsWin = false;
		private bool m_IsWinInOrder = false;
		private bool m_IsWild = false;
		private bool m_IsCollection = false;
		private bool m_IsCollectionWin = false;
        private bool m_IsTokenBall = false;
        private bool m_IsTokenBallWin = false;
		/// <summary>
		/// A boost wild also sets m_IsWild and survives Reset, so it stays wild until Initialize
		/// clears it.
		/// </summary>
		private bool m_IsBoostWild = false;

		/// <summary>
		/// True while the ball sits at the start of its spawn path or is flying in. SetState keeps
		/// win visuals hidden until this is false and m_IsAnimating is false.
		/// </summary>
		private bool m_IsAtSpawnLocation = false;
		private bool m_IsAnimating = false;

		private int m_Index;

		/// <summary>
		/// Five points each: the spawn path ends at the resting position recorded in Initialize,
		/// and the reverse path starts there.
		/// </summary>
		private Vector3[] m_SpawnPath;
		private Vector3[] m_ReverseSpawnPath;

		private AudioElement m_TubeSFX;

		private Sequence m_ActiveTween;

		private bool m_IsSlammed;

		/// <summary>
		/// These limit the failed-collection and failed-token shake and alert sound to once per
		/// round; Reset and Initialize clear them.
		/// </summary>
		private bool m_HasPlayedFailedCollection;
        private bool m_HasPlayedFailedTokenBall;

		#endregion

		///////////////////////////////////////////////
		// Properties
		///////////////////////////////////////////////
		#region Properties

		/// <summary>
		/// A flag to set when the number is slammed
		/// </summary>
		public bool IsSlammed
		{
			get { return m_IsSlammed; }
			set
			{
				// Only a change from false to true has an effect beyond storing the flag: it
				// speeds up the tween already running and silences the tube sound. A later
				// AnimateIn or AnimateOut also reads the flag to pick its speed.
				if (value != m_IsSlammed)
				{
					m_IsSlammed = value;
					if (m_IsSlammed)
					{
						if (m_ActiveTween != null)
						{
							m_ActiveTween.timeScale = SLAM_TIME_SCALE;
						}
						if (m_TubeSFX != null)
						{
							m_TubeSFX.Stop();
						}
					}
				}
			}
		}

		/// <summary>
		/// Which index in the list of numbers results this number is.
		/// Used to stagger any animations, etc based on position
		/// </summary>
		public int Index{
			set { m_Index = value; }
			get { return m_Index; }
		}

		public int Number{
			set
			{
				m_Number = value;
				
				// Setting the number also sets IsWild, which runs SetState, so the visuals refresh
				// with the new text.
				if(m_Number == 0)
				{
					SetText("W");
					IsWild = true;
				}
				else
				{
                    IsWild = false;
					SetText(m_Number.ToString());
				}
			}
			get { return m_Number; }
		}

		public bool IsWin{
			set {
                m_IsWin = value;
				SetState();
			}
			get { return m_IsWin; }
		}

		public bool IsWinInOrder{
			set {
                m_IsWinInOrder = value;
				SetState();
			}
			get { return m_IsWinInOrder; }
		}

		public bool IsWild{
			set {
				m_IsWild = value;
				SetState();
			}
			get { return m_IsWild; }
		}

		public bool IsBoostWild{
			set {
				m_IsBoostWild = value;
				m_IsWild = value;
				SetState();
			}
			get { return m_IsBoostWild; }
		}

		public bool IsCollection{
			set {
				m_IsCollection = value;
				SetState();
			}
			get { return m_IsCollection; }
		}

		public bool IsCollectionWin{
			set {
				m_IsCollectionWin = value;
				SetState();
			}
			get { return m_IsCollectionWin; }
		}

        public bool IsTokenBall{
			set {
				m_IsTokenBall = value;
				SetState();
			}
			get { return m_IsTokenBall; }
		}

		public bool IsTokenBallWin{
			set {
				m_IsTokenBallWin = value;
				SetState();
			}
			get { return m_IsTokenBallWin; }
		}
		#endregion

		public void Reset()
		{
			// m_IsSlammed is cleared directly rather than through IsSlammed, so the speed of any
			// tween already running is left as it is.
			m_IsSlammed = false;
			m_IsWin = false;
			m_IsWinInOrder = false;
			m_IsCollection = false;
			m_IsCollectionWin = false;
            m_IsTokenBall = false;
            m_IsTokenBallWin = false;
			m_HasPlayedFailedCollection = false;
			m_HasPlayedFailedTokenBall = false;
			if (m_IsWild)
			{
				WildOverlaySP.SetActive(false);
				WildParticles.Stop();
			}

			// Boost wilds stay wild across rounds; plain wilds are cleared here.
			if (!m_IsBoostWild)
			{
				m_IsWild = false;
			}

			// A ball that is resting on screen flies back out and reports completion when the
			// tween ends. Otherwise it only refreshes its visuals and reports at once. Either way
			// listeners receive OnAnimateOutCompleted.
			if (!m_IsAtSpawnLocation && !m_IsAnimating)
			{
				AnimateOut();
			}
			else
			{
				SetState();
				OnAnimateOutCompleted.Dispatch(this);
			}
		}

		private void SetText(string _text)
		{
            // All six labels share the same text, so whichever sprite group SetState shows already
            // carries the number.
            TokenBallLbl.text =
			WinInOrderLbl.text =
			NormalLbl.text =
			WinLbl.text =
			WildLbl.text =
			CollectionLbl.text = _text;
		}

		public void Initialize()
		{
			m_IsWin = false;
			m_IsWinInOrder = false;
			m_IsWild =
			m_IsCollection =
			m_IsCollectionWin =
			m_IsBoostWild =
            m_IsTokenBall =
			m_IsTokenBallWin =
			m_HasPlayedFailedCollection =
			m_HasPlayedFailedTokenBall =
			false;

			SetState();

			// SetSpawnPath writes into these arrays, so Initialize has to run first.
			m_SpawnPath = new Vector3[5];
			m_ReverseSpawnPath = new Vector3[5];

			// The element's current local position becomes the end of the in-path and the start of
			// the out-path.
			m_ReverseSpawnPath[0] =
			m_SpawnPath[4] = transform.localPosition;

			m_IsAtSpawnLocation = true;
            
            TokenSpawnerElement.Initialize();
		}

		/// <summary>
		/// Set the spawn path of this element
		/// </summary>
		public void SetSpawnPath(Transform[] _spawnPath)
		{
			int i = 0;
			int count = _spawnPath.Length;

			// Fills the in-path forward and the out-path backward from index count down to 1. With
			// four transforms p0 to p3, the in-path is [p0,p1,p2,p3,rest] and the out-path is
			// [rest,p3,p2,p1,p0]. That fits the five-slot arrays only when four transforms are
			// passed.
			for (i = 0; i < count; i++)
			{
				m_ReverseSpawnPath[count - i] =
				m_SpawnPath[i] = _spawnPath[i].localPosition;
			}

			transform.localPosition = m_SpawnPath[0];
		}

		/// <summary>
		/// Animate this element onto the screen using the spawn path
		/// </summary>
		public void AnimateIn()
		{
			m_IsAnimating = true;
			// Marked as at the spawn location during the flight so SetState keeps win overlays and
			// particles hidden until arrival.
			m_IsAtSpawnLocation = true;
			
			transform.localPosition = m_SpawnPath[0];
			transform.localScale = new Vector3(0.9F, 0.9F, 1);

			// Kept in m_TubeSFX so that arrival or a slam can stop it.
			m_TubeSFX = AppContent.Instance.AudioManager.Play("LBTUBE.wav", -1, 0, 0);

			// The ball starts rotated by -rotation and then spins +rotation, so it ends upright.
			// OnAnimateInComplete snaps the rotation to identity to remove any leftover.
			float rotation = UnityEngine.Random.Range(360F, 720F);
			transform.localRotation = Quaternion.Euler(0, 0, -rotation);
			// Lower indices fly longer and start sooner. Index 0 runs 1.26 s with no delay, while
			// index 4 runs 0.7 s after a 0.4 s delay.
			float animationLength = .7F + (4 - Index) * .14F;
			
			m_ActiveTween = DOTween.Sequence()
				.Insert(0, transform.DOLocalPath(m_SpawnPath, animationLength, PathType.CatmullRom, PathMode.Full3D))
				.Insert(0, transform.DOLocalRotate(new Vector3(0, 0, rotation), animationLength, RotateMode.WorldAxisAdd))
				.Insert(0, transform.DOScale(Vector3.one, animationLength))
                .SetEase(Ease.OutQuad)
				.SetDelay(Index * .05F * SLAM_TIME_SCALE)
				.OnComplete(OnAnimateInComplete);
            // Applied after the sequence is built, so a ball slammed before AnimateIn still flies
            // at double speed.
            m_ActiveTween.timeScale = m_IsSlammed ? SLAM_TIME_SCALE : 1;
		}

		private void AnimateOut()
		{
			m_IsAnimating = true;

			float rotation = UnityEngine.Random.Range(360F, 720F);
			transform.localScale = Vector3.one;
			// Uses the same length formula as AnimateIn, so each ball leaves in the time it took
			// to arrive, shrinking back to 0.9 scale at the path's start.
			float animationLength = .7F + (4 - Index) * .14F;
			
			m_ActiveTween = DOTween.Sequence()
				.Insert(0, transform.DOLocalPath(m_ReverseSpawnPath, animationLength, PathType.CatmullRom, PathMode.Full3D))
				.Insert(0, transform.DOLocalRotate(new Vector3(0, 0, -rotation), animationLength, RotateMode.WorldAxisAdd))
				.Insert(0, transform.DOScale(new Vector3(0.9F, 0.9F, 1), animationLength))
				.SetEase(Ease.InQuad)
				.OnComplete(OnAnimateOutComplete);
            m_ActiveTween.timeScale = m_IsSlammed ? SLAM_TIME_SCALE : 1;
		}

		/// <summary>
		/// Called when the animate in tween is complete, resets the scene, state etc
		/// </summary>
		private void OnAnimateInComplete()
		{
			if (m_TubeSFX != null)
			{
				m_TubeSFX.Stop();
			}
			m_ActiveTween = null;
			transform.localRotation = Quaternion.identity;
			m_IsAnimating = false;
			// Clearing both flags before SetState is what finally lets win overlays and particles
			// appear.
			m_IsAtSpawnLocation = false;
			SetState();
			OnAnimateInCompleted.Dispatch(this);
		}

		public void DisplayAnimationMatches()
		{
            // Any match pulses the ball up to 1.1 scale and back once, taking 0.5 s. A collection
            // ball that did not win shakes its overlay instead, and is checked before a token
            // ball.
            if (m_IsWin || m_IsCollectionWin || m_IsWild || m_IsTokenBallWin)
            {
                transform.DOScale(new Vector3(1.1F, 1.1F, 1.1F), .25f).SetEase(Ease.OutBounce).SetLoops(2, LoopType.Yoyo);
            }
            else if(m_IsCollection && !m_HasPlayedFailedCollection)
            {
                m_HasPlayedFailedCollection = true;
				// The overlay moves 0.02 along x and yoyos back, so it ends where it started.
				Vector3 pos = CollectionOverlaySP.transform.localPosition;
				pos.x += .02F;
                CollectionOverlaySP.transform.DOLocalMove(pos, .25f).SetEase(Ease.OutBounce).SetLoops(2, LoopType.Yoyo);
				AppContent.Instance.AudioManager.Play("LBALERT2.wav");
            }
            else if(m_IsTokenBall && !m_HasPlayedFailedTokenBall)
            {
                m_HasPlayedFailedTokenBall = true;
				Vector3 pos = TokenBallSP.transform.localPosition;
				pos.x += .02F;
                TokenBallSP.transform.DOLocalMove(pos, .25f).SetEase(Ease.OutBounce).SetLoops(2, LoopType.Yoyo);
				AppContent.Instance.AudioManager.Play("LBALERT2.wav");
            }
		}
		/// <summary>
		/// Called when the animate out tween is complete, resets the scene, state etc
		/// </summary>
		private void OnAnimateOutComplete()
		{
			transform.localRotation = Quaternion.identity;
			m_IsAnimating = false;
			// The ball is back at the start of the in-path, ready for the next AnimateIn.
			m_IsAtSpawnLocation = true;
			SetState();
			OnAnimateOutCompleted.Dispatch(this);
		}

		/// <summary>
		/// Internal method to set the state of the ui elements, set active hierarchy etc
		/// </summary>
		private void SetState()
		{
			// Everything is hidden and all particles stopped first, so each call shows exactly one
			// branch's visuals.
			CollectionOverlaySP.SetActive(false);

			WinSP.SetActive(false);
			WildSP.SetActive(false);
			NormalSP.SetActive(false);

			WildOverlaySP.SetActive(false);
			WildParticles.Stop();

			WinInOrderSP.SetActive(false);
			WinInOrderParticles.Stop();

            TokenBallSP.SetActive(false);
            TokenBallParticles.Stop();

			// Priority order: wild, then token ball, then collection win, collection, win, and
			// finally normal. Win visuals count only while the ball rests on screen. For example,
			// a collection ball that wins shows the normal sprite with the collection overlay
			// until its arrival flight ends.
			if (m_IsWild)
			{

				WildSP.SetActive(true);

				// Hide on animate in
				if (!m_IsAtSpawnLocation && !m_IsAnimating)
				{
					WildOverlaySP.SetActive(true);
					WildParticles.Play();
				}
			}else if (m_IsTokenBall)
			{
				TokenBallSP.SetActive(true);

				// Hide on animate in
				if (m_IsTokenBallWin && !m_IsAtSpawnLocation && !m_IsAnimating)
				{
					TokenBallParticles.Play();
				}
			}
			else if (m_IsCollectionWin && !m_IsAtSpawnLocation && !m_IsAnimating)
			{
                if(m_IsWinInOrder)
                {
                    WinInOrderSP.SetActive(true);
                	WinInOrderParticles.Play();
                }
                else
                {
                    WinSP.SetActive(true);
                }

				CollectionOverlaySP.SetActive(true);
			}
			else if (m_IsCollection)
			{
				NormalSP.SetActive(true);
				CollectionOverlaySP.SetActive(true);
			}
			else if (m_IsWin && !m_IsAtSpawnLocation && !m_IsAnimating)
			{
				
                if(m_IsWinInOrder)
                {
				    WinInOrderSP.SetActive(true);
                	WinInOrderParticles.Play();
                }
                else
                {
                    WinSP.SetActive(true);
                }
			}
			else
			{
				NormalSP.SetActive(true);
			}
		}

		protected override void DisposeSelf()
		{
			// The handlers are dropped before base disposal so listeners are no longer referenced.
			OnAnimateOutCompleted = null;
			OnAnimateInCompleted = null;
			base.DisposeSelf();
		}
	}
}
