/*
 * Holds inspector-assigned references for the blast-mode main menu: notification badges, the
 * scrollable container and its anchors, the navigation buttons and the text labels.
 * ViewBlastMainMenuController fetches it after the prefab loads and drives every field.
 */
using UnityEngine;
using Altetia.TK2D.Interaction;
using TMPro;
using Altetia.TK2D.UIControl;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// @class		ViewBlastMainMenuContent
	/// 
	/// @brief		This class stores references to panels and buttons for the MainMenu.
	/// </summary>
	public class ViewBlastMainMenuContent : BaseLottoTK2DContent
	{
		/// <summary>
		/// Badge objects that the controller shows or hides with the matching notification label.
		/// </summary>
		[Header("GameObjects")]
		[SerializeField]
		public GameObject JackpotNotifications;
		[SerializeField]
		public GameObject GiftsNotifications;

		/// <summary>
		/// The controller rescales and remeasures this container after load.
		/// </summary>
		[Header("ScrollableContainer")]
		[SerializeField]
		public KScrollableContainer ScrollableContainer;

		[Header("Transforms")]
		[SerializeField]
		public Transform Content;
		/// <summary>
		/// On near-square screens the controller uses these two anchors as the container's visible
		/// bounds.
		/// </summary>
		[SerializeField]
		public Transform AnchorOnlyTop;
		[SerializeField]
		public Transform AnchorOnlyBottom;
		
		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton BlastGameBtn;
		/// <summary>
		/// Opens the winners modal.
		/// </summary>
		[SerializeField]
		public BaseLottoBlastButton JackpotBtn;
		[SerializeField]
		public BaseLottoBlastButton PrizeWheelBtn;
		[SerializeField]
		public BaseLottoBlastButton GiftsBtn;
		[SerializeField]
		public BaseLottoBlastButton FreeChipsBtn;
		[SerializeField]
		public BaseLottoBlastButton MoreGamesBtn;
		[SerializeField]
		public BaseLottoBlastButton BackBtn;
		
		/// <summary>
		/// The controller sets notification counts on these labels and hides BlastGameLbl on load.
		/// </summary>
		[Header("TextMeshProText")]
		[SerializeField]
		public TextMeshPro BlastGameLbl;
		[SerializeField]
		public TextMeshPro JackpotNotificationLbl;
		[SerializeField]
		public TextMeshPro GiftsNotificationLbl;
		[SerializeField]
		public TextMeshPro PrizeWheelLbl;
	}
}
