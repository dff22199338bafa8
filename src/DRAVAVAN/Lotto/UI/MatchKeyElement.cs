/*
 * Formats one payout cell. A positive amount becomes text, zero becomes a dash placeholder, and a
 * negative amount becomes a jackpot graphic chosen by isPP.
 */
using UnityEngine;
using Altetia.Core;
using Altetia.TK2D;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
	public class MatchKeyElement : KMonoBehaviour
	{
		#region Editor Fields

		[Header("TextMeshProUGUIs"), SerializeField]
		public TextMeshProUGUI AmountLbl;

		[Header("GameObjects"), SerializeField]
		public GameObject Jackpot;
		[SerializeField]
		public GameObject PPJackpot;

		[Header("Colors"), SerializeField]
		public Color TokenColor;
		[SerializeField]
		public Color CashColor;

		#endregion

		#region Unity and Component Methods

		public void Init(int amount, Transform parent, bool isCash, bool isPP)
		{
			// Everything starts hidden, so only the branch below decides what is visible.
			this.PPJackpot.SetActive(false);
			this.Jackpot.gameObject.SetActive(false);
			this.AmountLbl.gameObject.SetActive(false);

			if(amount >= 0)
			{
				this.AmountLbl.gameObject.SetActive(true);
				this.AmountLbl.color = isCash ? CashColor : this.TokenColor;
				if(amount > 0)
				{
					// The prefix depends on the case: PP cash gets "+ $", PP tokens get "+ ",
					// plain cash gets "$" and plain tokens get nothing. For example, PP cash 12500
					// gives "+ $12,500" in an English culture.
					string sign = isPP ? (isCash ? "+ $" : "+ ") : (isCash ? "$" : string.Empty);
					AmountLbl.text = sign + amount.ToString("N0");
				}
				else
				{
					AmountLbl.text = "- - - -";
				}
			}
			else if(amount < 0)
			{
				this.PPJackpot.SetActive(isPP);
				this.Jackpot.SetActive(!isPP);
			}

			this.transform.SetParent(parent);
			this.transform.localScale = Vector3.one;
			this.transform.localPosition = Vector3.zero;
			this.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		}

		#endregion
	}
}
