/*
 * A bonus slot that shows its label until completed. OnComplete runs once: it completes the paired
 * blank slot and swaps the label for a punched complete icon. OnShowNextReward punches the whole
 * slot and calls back when the punch ends.
 */
using System;
using DG.Tweening;
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
	public class ProgressBarBonusElement : AbstractProgressBarElement
	{
		[SerializeField]
		[Header("Images")]
		Image CompleteIcon;

		[SerializeField]
		[Header("TextMeshProUGUIs")]
		TextMeshProUGUI BonusAmountLbl;

		ProgressBarBlankElement m_ParentBlankElement;

		public void Init(ProgressBarElementVO _dataVO, Transform parent, ProgressBarBlankElement parentBlankElement, float aspectRatio)
		{
			m_DataVO = _dataVO;
			m_ParentBlankElement = parentBlankElement;

			transform.SetParent(parent);
			// Aspect ratios below 0.6 keep full size; anything else, e.g. 0.75, shrinks the slot
			// to 70%.
			transform.localScale = aspectRatio < 0.6f ? Vector3.one : Vector3.one * 0.7f;
			transform.localPosition = Vector3.zero;
			GetComponent<RectTransform>().sizeDelta = Vector2.zero;

			BonusAmountLbl.text = m_DataVO.Label;
			CompleteIcon.enabled = false;
		}

		public override void OnComplete()
		{
			if (!m_HasAnimatedToComplete)
			{
				m_HasAnimatedToComplete = true;
				m_ParentBlankElement.OnComplete();
				BonusAmountLbl.gameObject.SetActive(false);
				CompleteIcon.enabled = true;
				CompleteIcon.transform.DOPunchScale(Vector3.one, 0.5f, 10, 0.5f);
			}
		}

		public override void OnShowNextReward(Action onComplete)
		{
			transform.DOPunchScale(Vector3.one, 0.5f, 10, 0.1f).OnComplete(() =>
			{
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}
	}
}
