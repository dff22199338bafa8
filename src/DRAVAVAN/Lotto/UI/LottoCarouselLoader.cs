using Altetia.Core;
using Altetia.TK2D.UIControl;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Loading overlay of a carousel card: a spinner and a label the card fills with the download
	/// progress of its theme.
	/// </summary>
	public class LottoCarouselLoader : KMonoBehaviour
	{
		[SerializeField]
		public TMPro.TextMeshPro LoadlingLbl;

		[SerializeField]
		public ActivityIndicator Spinner;

		public void ShowLoader()
		{
			LoadlingLbl.text = "LOADING 0%";
			// Stop first: each Play adds another spin handler.
			Spinner.Stop();
			Spinner.Play();
		}

		private void OnDisable()
		{
			Spinner.Stop();
		}
	}
}
