/*
 * Exposes the app menu prefab's close button, sliding menu container, cell container and username
 * text to its controller.
 */
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.UI;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.AppMenu
{
	public class ViewAppMenuContent : BaseLottoUGUIContent
	{
		[SerializeField]
		public InvisibleButton CloseBtn;

		[SerializeField]
		public RectTransform CellContainer;

		[SerializeField]
		public RectTransform MenuContainer;

		[SerializeField]
		public TextMeshProUGUI UsernameTxt;
	}
}
