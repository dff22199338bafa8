/*
 * Base card for one incentive pack in the free-chips strip. SetData stores the pack, shows the
 * best-deal badge when the pack asks for it, labels the button and hooks its press to
 * HandleGoBtnPressed. Subclasses override SetData to fill icons and text, and override the handler
 * while calling base first, so the button sounds play on every path. DisposeSelf detaches the
 * press handler again.
 */
using Altetia.Core;
using Altetia.TK2D.UIControl;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class IncentivizedCell : KMonoBehaviour
	{
		#region Inspector
		[Header( "GameObjects" )]
		[SerializeField]
		public GameObject ChipIcon;
		[SerializeField]
		public GameObject TokenIcon;
		[SerializeField]
		public GameObject BestDealGO;

		[SerializeField]
		[Header( "TextMeshPros" )]
		public TMPro.TextMeshPro DescriptionLbl;
		[SerializeField]
		public TMPro.TextMeshPro TitleLbl;
		[SerializeField]
		public TMPro.TextMeshPro AmountLbl;
		[SerializeField]
		public TMPro.TextMeshPro GoLbl;

		[SerializeField]
		[Header( "Buttons" )]
		public BaseLottoBlastButton GoBtn;

		[Header( "Misc" )]
		[SerializeField]
		public tk2dBaseSprite TypeIcon;
		#endregion

		#region Private Variables
		/// <summary>
		/// Pack from the last SetData call; null until SetData runs.
		/// </summary>
		protected IncentivePackVO m_IncentivePackVO;
		#endregion

		#region Public Methods
		public virtual void SetData( IncentivePackVO _incentivePack )
		{
			m_IncentivePackVO = _incentivePack;
			BestDealGO.SetActive( m_IncentivePackVO.IsBestDeal );
			GoLbl.text = "GO!";

			GoBtn.OnPressed += HandleGoBtnPressed;
		}
		#endregion

		#region Handlers
		protected virtual void HandleGoBtnPressed( object sender, InteractionEventArgs e )
		{
			AppContent.Instance.AudioManager.PlayUnique( "LBBTN2.wav" );
			AppContent.Instance.AudioManager.PlayUnique( "LBCHIP1.wav", -1 );
		}
		#endregion

		#region KMonoBehaviour
		/// <summary>
		/// Removes the handler added in SetData so the button stops calling into a disposed cell.
		/// </summary>
		protected override void DisposeSelf()
		{
			GoBtn.OnPressed -= HandleGoBtnPressed;
			base.DisposeSelf();
		}
		#endregion
	}
}
