/*
 * A plain progress bar slot: Init parents it at full size under the given transform with an
 * optional divider, and the first OnComplete hides the divider.
 */
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
	public class ProgressBarBlankElement : AbstractProgressBarElement
	{
		[SerializeField] Image Divider;

		public void Init(ProgressBarElementVO _dataVO, Transform parent, bool hasDivider = true)
		{
			m_DataVO = _dataVO;

			transform.SetParent(parent);
			transform.localScale = Vector3.one;
			transform.localPosition = Vector3.zero;
			GetComponent<RectTransform>().sizeDelta = Vector2.zero;

			Divider.enabled = hasDivider;
		}

		public override void OnComplete()
		{
			if (!m_HasAnimatedToComplete)
			{
				m_HasAnimatedToComplete = true;
				Divider.enabled = false;
			}
		}
	}
}
