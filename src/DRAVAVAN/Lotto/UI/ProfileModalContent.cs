/*
 * Holds the references ProfileModalController reads and writes. It covers the labels for name,
 * level and statistics, the XP bar, and a photo pair of which exactly one is active at a time. It
 * also holds the four buttons the controller wires after play-in; the two connect buttons are
 * shown or hidden from the user's connection state.
 */
using Altetia.TK2D.UIControl;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Inspector references for the player profile.
	/// </summary>
	public class ProfileModalContent : BaseLottoTK2DContent
	{
		[Header("Transforms")]
		[SerializeField]
		public Transform ModalTransform;

		[Header("Profile")]
		[SerializeField]
		public Renderer ProfilePhoto;

		/// <summary>
		/// Active exactly when ProfilePhoto is not, that is, when no Facebook picture is available.
		/// </summary>
		[SerializeField]
		public GameObject DefaultPhoto;

		[SerializeField]
		public KProgressBar XPBar;

		[Header("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro NameLbl;

		[SerializeField]
		public TMPro.TextMeshPro LevelLbl;

		[SerializeField]
		public TMPro.TextMeshPro TokensLbl;

		[SerializeField]
		public TMPro.TextMeshPro GamesPlayedLbl;

		[SerializeField]
		public TMPro.TextMeshPro NumbersMatchedLbl;

		[SerializeField]
		public TMPro.TextMeshPro TotalChipsWonLbl;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton CloseBtn;

		/// <summary>
		/// A ProfileCollectionsButton; the controller only subscribes to its OnPressed.
		/// </summary>
		[SerializeField]
		public ProfileCollectionsButton CollectionsBtn;

		[SerializeField]
		public BaseLottoBlastButton FacebookConnectBtn;

		[SerializeField]
		public BaseLottoBlastButton DRAVAVANConnectBtn;

		[Header("Misc")]
		[SerializeField]
		public tk2dBaseSprite BlockerSprite;
	}
}
