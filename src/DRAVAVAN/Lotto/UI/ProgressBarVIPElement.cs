/*
 * A VIP slot on the progress bar: Init parents it at full size with the main background shown, and
 * the first OnComplete swaps to the complete background and punches the VIP label; later calls do
 * nothing.
 */
using DG.Tweening;
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
	public class ProgressBarVIPElement : AbstractProgressBarElement
	{
		[Header("GameObjects")]
		[SerializeField] GameObject MainBG;

		[Header("Images")]
		[SerializeField]
		Image CompleteBG;

		[SerializeField]
		[Header("TextMeshProUGUIs")]
		TextMeshProUGUI VIPLbl;

		public void Init(ProgressBarElementVO _dataVO, Transform parent)
		{
			m_DataVO = _dataVO;

			transform.SetParent(parent);
			transform.localScale = Vector3.one;
			transform.localPosition = Vector3.zero;
			GetComponent<RectTransform>().sizeDelta = Vector2.zero;

			MainBG.SetActive(true);
			CompleteBG.enabled = false;
		}

		public override void OnComplete()
		{
			if (!m_HasAnimatedToComplete)
			{
				m_HasAnimatedToComplete = true;
				MainBG.SetActive(false);
				CompleteBG.enabled = true;
				VIPLbl.transform.DOPunchScale(Vector3.one, 0.5f, 10, 0.5f);
			}
		}
	}
}
