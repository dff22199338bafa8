/*
 * Holds the widgets for one scratch card prize, with flags for scratched and winning.
 */
using Altetia.Core;
using Altetia.TK2D;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class SCPrizeElement : KMonoBehaviour
	{
		#region Public Methods
		
		public bool IsScratched { get; set; }
		public bool IsWinner { get; set; }
		
		public void PlayParticles()
		{
			// Prize particles play only when the prize is a winner.
			if (IsWinner)
			{
				PrizePopParticles.Play();
			}
		}
		#endregion
		#region Public UI Fields
		[SerializeField] public TMPro.TextMeshPro DrawLbl;
		[SerializeField] public GameObject CashGO;
		[SerializeField] public GameObject DrawGO;

		[SerializeField] public ParticleSystem PrizePopParticles;

		[SerializeField] public GameObject IWEIcon;

		#endregion
	}
}
