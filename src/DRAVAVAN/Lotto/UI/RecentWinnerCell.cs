using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Altetia.Core;
using DRAVAVAN.Lotto.Util;


namespace DRAVAVAN.Lotto.UI
{
	//class for the winner cells
	public class RecentWinnerCell : WinnerCell
	{
	}
}
