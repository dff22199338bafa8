/*
 * Exactly one of the on and off light images is enabled, chosen by TurnLightsOn.
 */
using Altetia.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
	public class PartialWinLightElement : KMonoBehaviour
	{
		[SerializeField] Image LightOn;
		[SerializeField] Image LightOff;

		public void TurnLightsOn(bool isOn)
		{
			LightOn.enabled = isOn;
			LightOff.enabled = !isOn;
		}

		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
	}
}
