/*
 * Adds nothing to WinnerCell; serves as a distinct component type.
 */
using UnityEngine;

using Altetia.Core;

using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class BigWinnerCell : WinnerCell
	{
	}
}
