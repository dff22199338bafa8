/*
 * Holds the Inspector-assigned references a new-room prompt needs: a modal transform, five
 * TextMeshPro labels, back and play-now buttons, an interactive blocker, and theme and blocker
 * tk2d sprites. The class declares no methods, so all behaviour comes from whatever code reads
 * these public fields.
 */
using UnityEngine;
using Altetia.Util;
using Altetia.UGUI;
using DRAVAVAN.Lotto.Data;
using Altetia.TK2D.Interaction;
using Altetia.AssetManagement;

namespace DRAVAVAN.Lotto.UI
{
	public class NewRoomPromptContent : BaseLottoTK2DContent
	{
		[Header("Transforms")] [SerializeField] public Transform ModalTransform;

		[Header("TextMeshPros")]
		[SerializeField] public TMPro.TextMeshPro HeaderLbl;
		[SerializeField] public TMPro.TextMeshPro ThemeLbl;
		[SerializeField] public TMPro.TextMeshPro SubTitleLbl;
		[SerializeField] public TMPro.TextMeshPro BackLbl;
		[SerializeField] public TMPro.TextMeshPro PlayNowLbl;

		[Header("Buttons")]
		[SerializeField] public BaseLottoBlastButton BackBtn;
		[SerializeField] public BaseLottoBlastButton PlayNowBtn;

		[Header("Misc")]
		[SerializeField] public InteractiveObject Blocker;
		[SerializeField] public tk2dBaseSprite ThemeSprite;
		[SerializeField] public tk2dBaseSprite BlockerSprite;
	}
}
