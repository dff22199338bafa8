/*
 * Holds inspector-assigned references for the Lotto game view: animation holders, the free-spin
 * blocker, the view's buttons, the results and free-spins panels, the ticket elements, the ticker
 * sprites, the ball physics simulation and the ticker. It has no behaviour of its own; code that
 * drives the view reads these fields.
 */
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.Data;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// @class 		LottoGameViewContent
	/// 
	/// @brief	This class stores references to the buttons, panels, tickets and sprites
	/// 		of the Lotto Game View
	/// </summary>
	public class LottoGameViewContent : BaseLottoTK2DContent
	{
		#region Serialized Fields
		//	* HEADER: GameObjects
		[Header("GameObjects")]
		[SerializeField]
		public GameObject BetBtnAnimHolder;

		[SerializeField]
		public GameObject BlastBtnAnimHolder;

		[SerializeField]
		public GameObject FriendBtnAnimHolder;

		/// <summary>
		/// Plain GameObject reference for the free-spin blocker, kept apart from FreeSpinBlocker
		/// below, which is typed as an InteractiveObject.
		/// </summary>
		[SerializeField]
		public GameObject FreeSpinBlockerGO;
		//	* HEADER: Buttons
		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton BackBtn;

		[SerializeField]
		public BaseLottoBlastButton FriendsBtn;

		[SerializeField]
		public BaseLottoBlastButton HelpBtn;

		[SerializeField]
		public BlastButton BlastBtn;

		[SerializeField]
		public SlamButton SlamBtn;

		/// <summary>
		/// A second SlamButton, distinct from SlamBtn, though both share one type.
		/// </summary>
		[SerializeField]
		public SlamButton SlamGlowBtn;

		[SerializeField]
		public BetButton BetBtn;

		[SerializeField]
		public MinigameButton MinigameBtn;

		[SerializeField]
		public CollectionsButton CollectionsBtn;
		//	* HEADER: Panels
		[Header("Panels")]
		[SerializeField]
		public LottoResultsPanel ResultsPanel;

		[SerializeField]
		public LottoFreeSpinsPanel FreeSpinsPanel;
		//	* HEADER: Elements
		[Header("Elements")]
		[SerializeField]
		public LottoTicketElement[] LottoTickets;
		//	* HEADER: Misc
		[Header("Misc")]
		[SerializeField]
		public InteractiveObject FreeSpinBlocker;

		[SerializeField]
		public tk2dBaseSprite FreeSpinsTickerSP;

		[SerializeField]
		public tk2dBaseSprite TopTickerSP;

		/// <summary>
		/// Physics simulation component for the lotto balls.
		/// </summary>
		[SerializeField]
		public LottoPhysicsSim BallPhysicsSim;

		/// <summary>
		/// Ticker component, separate from the TopTickerSP and FreeSpinsTickerSP sprite references
		/// above.
		/// </summary>
		[SerializeField]
		public LottoTicker Ticker;
		#endregion
	}
}
