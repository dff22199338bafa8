using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Inspector references for the modal telling a player about a segment promotion they got.
	/// </summary>
	public class SegmentationModalContent : BaseLottoTK2DContent
	{
		[Header("Transforms")]
		[SerializeField]
		public Transform ModalTransform;

		[Header("Segment")]
		[SerializeField]
		public Renderer SegmentImage;

		[SerializeField]
		public GameObject ChipIcon;

		[SerializeField]
		public GameObject TokenIcon;

		[Header("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro CopyLbl;

		[SerializeField]
		public TMPro.TextMeshPro RewardLbl;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton CollectBtn;

		[Header("Misc")]
		[SerializeField]
		public tk2dBaseSprite BlockerSprite;
	}
}
