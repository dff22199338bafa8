/*
 * Plays queued ticker messages one at a time on one label through a chain of DOTween sequences.
 * AddMessage starts ShowNext only when nothing is playing, or when a wiping message cuts in. Each
 * ShowNext kills the previous sequence, offsets the label by direction, slides it home, holds for
 * DisplaySeconds and calls itself again. An empty queue ends the chain with m_IsShowing false and
 * the last text left in place.
 */
using System.Collections.Generic;
using Altetia.Core;
using DG.Tweening;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// The message strip at the top of the game view. Messages queue up and are shown one after
	/// the other, each sliding in from its direction and staying for DisplaySeconds; the last one
	/// stays on screen until a new one arrives.
	/// </summary>
	public class LottoTicker : KMonoBehaviour
	{
		private const float SLIDE_SECONDS = 0.35f;
		private const float SLIDE_OFFSET_RIGHT = 6f;
		private const float SLIDE_OFFSET_BELOW = 1f;

		[SerializeField]
		public TMPro.TextMeshPro TickerLbl;

		[SerializeField]
		public float DisplaySeconds = 2.5f;

		private Queue<TickerElementVO> m_Queue = new Queue<TickerElementVO>();
		private Vector3 m_RestPosition;
		private bool m_IsShowing;
		private Sequence m_Sequence;

		public override void Awake()
		{
			base.Awake();
			// Captured before any slide moves the label, so every message returns to the same
			// spot.
			m_RestPosition = TickerLbl.transform.localPosition;
		}

		public void AddMessage(TickerEventArgs _message, TickerDirectionEnum _direction = TickerDirectionEnum.FROM_RIGHT)
		{
			if (_message.ShouldWipeQueue)
			{
				m_Queue.Clear();
			}

			m_Queue.Enqueue(new TickerElementVO(_message.Message, _direction));
			// A wiping message restarts the chain at once; otherwise a running chain picks the new
			// message up after its current hold.
			if (!m_IsShowing || _message.ShouldWipeQueue)
			{
				ShowNext();
			}
		}

		private void ShowNext()
		{
			Transform label = TickerLbl.transform;
			KillSequence();

			if (m_Queue.Count == 0)
			{
				m_IsShowing = false;
				return;
			}

			m_IsShowing = true;
			TickerElementVO element = m_Queue.Dequeue();
			TickerLbl.text = element.Text;

			switch (element.Direction)
			{
				case TickerDirectionEnum.FROM_RIGHT:
					label.localPosition = m_RestPosition + new Vector3(SLIDE_OFFSET_RIGHT, 0f, 0f);
					break;
				case TickerDirectionEnum.FROM_BELOW:
					label.localPosition = m_RestPosition - new Vector3(0f, SLIDE_OFFSET_BELOW, 0f);
					break;
				// Any other direction shows the text in place, so the slide tween has no distance
				// to cover.
				default:
					label.localPosition = m_RestPosition;
					break;
			}

			m_Sequence = DOTween.Sequence();
			m_Sequence.Append(label.DOLocalMove(m_RestPosition, SLIDE_SECONDS).SetEase(Ease.OutQuad));
			m_Sequence.AppendInterval(DisplaySeconds);
			m_Sequence.AppendCallback(ShowNext);
		}

		private void KillSequence()
		{
			if (m_Sequence != null)
			{
				m_Sequence.Kill();
				m_Sequence = null;
			}
		}

		protected override void DisposeSelf()
		{
			// Killing the sequence keeps its pending ShowNext callback from running after
			// disposal.
			KillSequence();
			m_Queue.Clear();
			base.DisposeSelf();
		}
	}
}
