/*
 * Base for progress bar slots: subclasses store a ProgressBarElementVO and override OnComplete and
 * OnShowNextReward, whose default just runs the callback at once.
 */
using System;
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public abstract class AbstractProgressBarElement : KMonoBehaviour
	{
		protected ProgressBarElementVO m_DataVO;
		/// <summary>
		/// Subclasses set this the first time OnComplete runs, so repeated calls from the filler's
		/// per-frame update animate only once.
		/// </summary>
		protected bool m_HasAnimatedToComplete;

		public bool IsComplete => m_DataVO.IsCompleted;
		public ProgressBarElementVO DataVO { set { m_DataVO = value; } }

		public virtual void OnComplete() { }
		public virtual void OnShowNextReward(Action onComplete)
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
