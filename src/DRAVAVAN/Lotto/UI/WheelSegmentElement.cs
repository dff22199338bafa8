/*
 * One wheel wedge that restyles itself from a reward: Awake caches the panel sprite and its
 * starting color and gives the cash icon the non-winning cash image. SetRewardData then switches
 * between a chip wedge and a golden cash wedge.
 */
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class WheelSegmentElement : KMonoBehaviour
	{
		[Header("GameObjects")]
		[SerializeField] public GameObject IWEIcon;

		[Header("TextMeshPros")]
		[SerializeField] public TextMeshPro PrizeLbl;

		[Header("Sprites")]
		[SerializeField] public tk2dBaseSprite CashDisplay;
		[SerializeField] public tk2dBaseSprite PrizeIcon;

		RewardVO m_RewardVO;
		int m_Mod;
		tk2dBaseSprite m_PanelSprite;
		Color m_OriginalColor;

		public override void Awake()
		{
			base.Awake();

			m_PanelSprite = GetComponent<tk2dBaseSprite>();
			m_OriginalColor = m_PanelSprite.color;
			IWEIcon.GetComponent<Renderer>().material.mainTexture = AppContent.Instance.NonWinningCashImage;
		}

		public void SetRewardData(RewardVO _rewardVO, int _mod)
		{
			m_RewardVO = _rewardVO;
			m_Mod = _mod;

			// Only z changes: cash wedges sit at -0.1, chip wedges at 0.
			Vector3 lp = transform.localPosition;

			if (m_RewardVO.Type == RewardTypeConstants.REWARD_TYPE_CHIPS)
			{
				IWEIcon.SetActive(false);
				CashDisplay.gameObject.SetActive(false);
				PrizeIcon.SetSprite("ChipIcon");
				PrizeIcon.scale = new Vector3(1.4f, 1.4f, 1f);

				m_PanelSprite.SetSprite("WheelWedge");
				m_PanelSprite.color = m_OriginalColor;

				lp.z = 0;

				PrizeLbl.gameObject.SetActive(true);
				// Chips show quantity times the multiplier, e.g. 250 with _mod 4 shows 1,000.
				PrizeLbl.text = (m_RewardVO.Quantity * m_Mod).ToString("N0");

			}
			else if (m_RewardVO.Type == RewardTypeConstants.REWARD_TYPE_CASH)
			{
				IWEIcon.SetActive(true);
				CashDisplay.gameObject.SetActive(true);
				// The quantity picks a sprite named Cash plus the number, e.g. 5 selects Cash5;
				// _mod is not applied.
				CashDisplay.SetSprite("Cash" + m_RewardVO.Quantity.ToString());
				PrizeIcon.SetSprite("CashIcon");
				PrizeIcon.scale = Vector3.one;
				PrizeIcon.gameObject.SetActive(false);

				m_PanelSprite.SetSprite("GoldenWedge");
				m_PanelSprite.color = new Color(1f, 1f, 1f);

				lp.z = -0.1f;

				PrizeLbl.gameObject.SetActive(false);
			}

			// Any other reward type leaves the visuals unchanged and writes back the same
			// position.
			transform.localPosition = lp;
		}
	}
}
