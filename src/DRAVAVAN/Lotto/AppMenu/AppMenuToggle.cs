/*
 * Animates an on/off switch: the handle slides to one of two x positions while the track and
 * handle images fade to the enabled or disabled colour. Awake places the handle instantly, and
 * each later IsOn assignment runs 0.25-second OutExpo tweens.
 */
using Altetia.Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.AppMenu
{
	/// <summary>
	///-Description:
	///		Controls the appearance of a toggle.
	/// </summary>
	public class AppMenuToggle : KMonoBehaviour
	{

		/* PUBLIC VARS - DO NOT MODIFY
		 * ----------------------------------------------------------------------------------------------------------------- */
		[Header("RectTransforms")]
		[SerializeField]
		public RectTransform Handle = default;



		/* PRIVATE VARS
		 * ----------------------------------------------------------------------------------------------------------------- */

		// Inspector //
		[Header("Colors")]
		[SerializeField] private Color EnabledColor = default;
		[SerializeField] private Color DisabledColor = default;

		[Header("Images")]
		[SerializeField] private Image ToggleImg = default;
		[SerializeField] private Image HandleImg = default;


		// Class //
		private bool m_IsOn;

		public override void Awake()
		{
			base.Awake();
			// This places the handle with no tween. m_IsOn is still false at this point unless
			// IsOn was set earlier, so the handle normally starts at -29.5.
			Handle.anchoredPosition = new Vector2(GetHandlePosition(), 0);
		}
		/* GETTERS / SETTERS
		* ----------------------------------------------------------------------------------------------------------------- */

		public bool IsOn
		{
			get
			{ return m_IsOn; }

			set
			{
				m_IsOn = value;

				// Setting IsOn = true tweens the x position to 29.5. Passing false turns off
				// snapping to whole pixels. The tween runs even when the value has not changed.
				Handle.DOAnchorPosX(GetHandlePosition(), .25f, false).SetEase(Ease.OutExpo);

				// One colour is chosen and applied to both the track image and the handle image.
				var color = m_IsOn ? EnabledColor : DisabledColor;

				ToggleImg.DOColor(color, .25f).SetEase(Ease.OutExpo);
				HandleImg.DOColor(color, .25f).SetEase(Ease.OutExpo);
			}
		}



		/* PRIVATE FUNCTIONS
		 * ----------------------------------------------------------------------------------------------------------------- */

		private float GetHandlePosition()
		{
			// The two positions mirror each other around an anchored x of 0.
			return m_IsOn ? 29.5f : -29.5f;
		}
	}
}
