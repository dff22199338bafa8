/*
 * Prefab references for the new-room prompt, read by its controller: a dimming blocker sprite, the
 * modal transform that slides in and out, back and play-now buttons, and the theme label and
 * sprite.
 */
using DG.Tweening;
using DRAVAVAN.Lotto.Controls;
using tk2dRuntime.TileMap;
using UnityEngine;
using Altetia.TK2D.Controls;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Content
	/// </summary>
	public class NewRoomPromptContent : BaseLottoTK2DContent
	{
		[SerializeField] public tk2dSlicedSprite BlockerSprite = null;

		[SerializeField] public Transform ModalTransform = null;

		[SerializeField] public BaseLottoTK2DButton BackBtn = null;
		[SerializeField] public BaseLottoTK2DButton PlayNowBtn = null;

		[SerializeField] public tk2dUIItem BoardClickerBtn = null;

		[SerializeField] public BaseLottoTK2DLabel ThemeLbl = null;

		[SerializeField] public tk2dSlicedSprite ThemeSprite = null;
	}
}
