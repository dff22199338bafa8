/*
 * Exposes the parts of the out-of-chips prompt that OutOfChipsPromptController fetches with
 * GetContent: the modal transform it slides, the blocker sprite it fades, and the close, get-more
 * and prize-wheel buttons whose presses it handles.
 */
using UnityEngine;
using Altetia.TK2D.Interaction;

namespace DRAVAVAN.Lotto.UI
{
	public class OutOfChipsPromptContent : BaseLottoTK2DContent
	{
		[Header("Transforms")] [SerializeField] public Transform ModalTransform;

		[Header("TextMeshPros")]
		[SerializeField] public TMPro.TextMeshPro CopyLbl;
		[SerializeField] public TMPro.TextMeshPro HeaderLbl;

		[Header("Buttons")]
		[SerializeField] public BaseLottoBlastButton CloseBtn;
		[SerializeField] public BaseLottoBlastButton GetMoreBtn;

		[Header("Elements")]
		[SerializeField] public PrizeWheelElement PrizeWheelElement;

		[Header("Misc")]
		[SerializeField] public InteractiveObject Blocker;
		[SerializeField] public tk2dBaseSprite BlockerSprite;
	}
}
