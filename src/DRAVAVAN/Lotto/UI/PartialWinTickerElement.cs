/*
 * A single number slot in a win ticker: Awake shows 0 in the inactive color, and the first
 * SetNumber switches it to the active color for good; later calls change only the text.
 */
using Altetia.Core;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
	public class PartialWinTickerElement : KMonoBehaviour
	{
		[Header("TextMeshProUGUIs")]
		[SerializeField] TextMeshProUGUI NumberLbl;

		[Header("Buttons")]
		[SerializeField] Color ActiveColor;
		[SerializeField] Color InactiveColor;

		bool m_IsActive;

		public override void Awake()
		{
			base.Awake();
			NumberLbl.color = InactiveColor;
			NumberLbl.text = "0";
		}

		public void SetNumber(string number)
		{
			if (!m_IsActive)
			{
				m_IsActive = true;
				NumberLbl.color = ActiveColor;
			}

			NumberLbl.text = number;
		}

		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
	}
}
