/*
 * Holds the inspector-assigned references for the free blasts modal: the tweened panel, the title,
 * subtitle and continue labels, the letter elements indexed alongside the winning bonus flags, and
 * the tap-to-dismiss blocker with its sprite.
 */
using Altetia.TK2D.Interaction;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class FreeBlastsAchievedModalContent : BaseLottoTK2DContent
	{
		[Header( "Transforms" )]
		[SerializeField] public Transform ModalTransform;

		[Header( "TextMeshPro" )]
		[SerializeField] public TextMeshPro TitleLbl;
		[SerializeField] public TextMeshPro SubTitleLbl;
		[SerializeField] public TextMeshPro TapToContinueLbl;

		[Header( "Elements" )]
		[SerializeField] public LetterAchievedElement[] LetterElements;

		[Header( "Misc" )]
		[SerializeField] public InteractiveObject Blocker;
		[SerializeField] public tk2dBaseSprite BlockerSprite;
	}
}
