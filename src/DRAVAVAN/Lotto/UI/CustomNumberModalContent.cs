/*
 * Holds the inspector-assigned references for the custom number modal: the panel transform that
 * gets tweened, the close, clear, random and save buttons, the NumberSelect component, and the
 * dimming blocker with its sprite.
 */
using Altetia.TK2D.Interaction;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class CustomNumberModalContent : BaseLottoTK2DContent 
	{
		[Header("Transforms")]
		[SerializeField] public Transform modalTransform;

		[Header("Buttons")]
		[SerializeField] public BaseLottoBlastButton closeBtn;
		[SerializeField] public BaseLottoBlastButton clearBtn;
		[SerializeField] public BaseLottoBlastButton randomBtn;
		[SerializeField] public BaseLottoBlastButton saveBtn;

		[Header("Misc")]
		[SerializeField] public NumberSelect numberSelect;
		[SerializeField] public InteractiveObject blocker;
		[SerializeField] public tk2dBaseSprite blockerSprite;
	}
}
