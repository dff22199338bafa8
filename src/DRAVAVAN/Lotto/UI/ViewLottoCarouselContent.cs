/*
 * Holds the serialized scene references for the theme carousel: the sliding card holder and its
 * recycled cards, the navigation buttons, the swipe area, the pagination dots and the themed
 * background.
 */
using UnityEngine;
using Altetia.TK2D;
using Altetia.TK2D.Interaction;

namespace DRAVAVAN.Lotto.UI
{
	public class ViewLottoCarouselContent : BaseLottoTK2DContent 
	{
		[Header("Transforms")]
#pragma warning disable 0649
		[SerializeField]
		public Transform CardHolder;

		/// <summary>
		/// The controller uses the x distance between MinScreenWidth and MaxScreenWidth as the
		/// width of one card slide.
		/// </summary>
		[SerializeField]
		public Transform MinScreenWidth;

		[SerializeField]
		public Transform MaxScreenWidth;


		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton LeftArrow;

		[SerializeField]
		public BaseLottoBlastButton RightArrow;

		[SerializeField]
		public BaseLottoBlastButton BackBtn;

		[Header("Cards")]
		[SerializeField]
		public ThemeCarouselCard[] Cards;

		[Header("Misc")]
		[SerializeField]
		public InteractiveObject SwipeInteractionArea;

		[SerializeField]
		public PaginationIndicator PaginationIndicator;

		[SerializeField]
		public ThemeCarouselBackground ActiveBackground;
#pragma warning restore 0649
	}
}
