/*
 * Base winner cell exposing write-only properties that push values straight into its labels, new
 * badge and prize sprite.
 */
using UnityEngine;

using Altetia.Core;

using TMPro;

namespace DRAVAVAN.Lotto.UI
{
	public class WinnerCell : KMonoBehaviour
	{
		[SerializeField]
		[Header("GameObject")]
		private GameObject					isNewBadge;

		[SerializeField]
		[Header("TextMeshPro")]
		private TextMeshPro 				playerName;
		[SerializeField]
		private TextMeshPro 				location;
		[SerializeField]
		private TextMeshPro 				date;

		[Header("Sprites")]
		[SerializeField]
		private tk2dSprite prizeAmount;

		public string Name
		{
			set
			{
				playerName.text = value;
			}
		}

		public string Location
		{
			set
			{
				location.text = value;
			}
		}

		public string Date
		{
			set
			{
				date.text = value;
			}
		}

		public bool ShowNewBadge
		{
			set
			{
				isNewBadge.SetActive(value);
			}
		}

		public int SetPrizeAmount
		{
			set
			{
				// Picks the sprite by name, e.g. 500 selects "Cash500", so a sprite with that name
				// must exist in the sprite's collection.
				prizeAmount.SetSprite("Cash" + value);
			}
		}
	}
}
