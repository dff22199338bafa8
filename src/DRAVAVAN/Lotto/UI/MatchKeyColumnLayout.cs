/*
 * Builds one column of a match key. It clones MatchKeyElementCopy once for each token payout and
 * once for each cash payout, and each clone's Init parents it under the token container or the
 * cash container.
 */
using System.Collections.Generic;
using UnityEngine;
using Altetia.Core;
using Altetia.TK2D;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
	public class MatchKeyColumnLayout : KMonoBehaviour
	{
		#region Editor Fields

		[Header("Transforms"), SerializeField]
		public Transform TokenElementsParent;
		[SerializeField]
		public Transform CashElementsParent;
		[Header("TextMeshProUGUIs"), SerializeField]
		public TextMeshProUGUI TokenHeaderLbl;
		[SerializeField]
		public TextMeshProUGUI CashHeaderLbl;
		[Header("Elements"), SerializeField]
		public MatchKeyElement MatchKeyElementCopy;

		#endregion

		#region Unity and Component Methods

		public void Init(List<int> tokenList, List<int> cashList, Transform parent, string tokenHeader, string cashHeader, bool isPP)
		{
			this.transform.SetParent(parent);
			this.transform.localScale = Vector3.one;
			this.transform.localPosition = Vector3.zero;
			this.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

			this.TokenHeaderLbl.text = tokenHeader;
			this.CashHeaderLbl.text = cashHeader;

			// An 8-entry list is padded to 9 entries with a 0, which MatchKeyElement shows as a
			// dash row. The caller's list is changed in place.
			if(tokenList.Count == 8)
			{
				tokenList.Add(0);
			}
			if(cashList.Count == 8)
			{
				cashList.Add(0);
			}
			for(int i = 0; i < tokenList.Count; i++)
			{
				var element = GameObject.Instantiate(this.MatchKeyElementCopy) as MatchKeyElement;
				element.gameObject.SetActive(true);
				element.Init(tokenList[i], this.TokenElementsParent, isCash: false, isPP: isPP);
			}

			// Cash rows start at index 6, so a 9-entry cash list yields three rows, from indexes
			// 6, 7 and 8.
			for(int i = 6; i < cashList.Count; i++)
			{
				var element = GameObject.Instantiate(this.MatchKeyElementCopy) as MatchKeyElement;
				element.gameObject.SetActive(true);
				element.Init(cashList[i], this.CashElementsParent, isCash: true, isPP: isPP);
			}
		}

		#endregion
	}
}
