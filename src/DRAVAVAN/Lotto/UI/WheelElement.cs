/*
 * Holds the wheel's segment elements as an inspector-set array.
 */
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class WheelElement : KMonoBehaviour
	{
		[SerializeField]
		public WheelSegmentElement[] Segments;
	}
}
