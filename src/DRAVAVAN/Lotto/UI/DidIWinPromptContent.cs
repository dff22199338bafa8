using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Every reference here must be assigned in the prefab, because nothing in this class looks
	/// them up or checks them for null.
	/// </summary>
	public class DidIWinPromptContent : BaseLottoUGUIContent
	{
		//RectTransform
		[SerializeField]
		[Header ("RectTransforms")]
		public RectTransform 
			Visuals;

		/// <summary>
		/// Separate viewports are kept for the main scroll list, the How It Works text and the
		/// Match Key columns, so each can scroll on its own.
		/// </summary>
		[SerializeField]    
		public RectTransform 
			Prompts,
			ScrollViewContent,
			ScrollViewPort,
			HIWScrollViewPort,
			MatchKeyScrollViewPort,
			NoCardDataContainer,
			PowerPrizeCardContainer,
			LottoCardContainer,
			VIPLottoCardContainer;

		//TextMeshProUGUI
		[SerializeField]
		[Header ("TextMeshProUGUIs")]
		public TextMeshProUGUI 
			HeaderLbl,
			DescriptionLbl,
			DateLbl,
			PowerPrizeCardsLbl,
			LottoCardsLbl,
			VIPLottoCardsLbl;

		//LottoUGUIButton
		[SerializeField]
		[Header ("Buttons")]
		public LottoImageEnableUGUIButton
		    PowerPrizeCardsBtn,
            LottoCardsBtn,
            VIPLottoCardsBtn;

        /// <summary>
        /// Unlike the three category buttons above, these use the base button type.
        /// </summary>
        [SerializeField]
        public BaseLottoUGUIButton
		    DateDropdownBtn,
		    MatchKeyBtn,
		    CloseCalendarBtn,
		    CloseCalendarXBtn,
		    CloseDropdownBtn,
		    CloseDropdownXBtn,
		    InfoBtn,
		    CloseBtn;

		/// <summary>
		/// Each selected image pairs with the plain image of the same button.
		/// </summary>
		[Header ("ButtonElements")]
		[SerializeField]
		public Image
			InfoSelectedImg,
			MatchKeySelectedImg,
			InfoImg,
			MatchKeyImg;

		[SerializeField]
		[Header ("Calendar / Dropdown")]
		public DidIWinCalendarPrompt
			CalendarPrompt;

        [SerializeField]
		public DidIWinDropdownPrompt
			DropdownPrompt;

        [SerializeField]
        public GameObject
		    HowItWorksPrompt,
		    MatchKeyPrompt;

        [SerializeField]
		[Header ("Power Prize Header Info")]
		public RectTransform 
			PowerPrizeDrawingNumbersContainer,
			PowerPrizeNumbersContainer;

		[SerializeField]
		public TextMeshProUGUI 
			NumbersPendingLbl,
			PowerPrizeHeaderDrawingNumbersLbl,
			PowerPrizeHeaderPowerNumberLbl,
			PowerPrizePowerNumberLbl;

		[SerializeField]
		public Image
			PowerPrizeBallImg;

		[SerializeField]
		public LottoCardNumberElement
			PowerPrizeNumberElement;

		/// <summary>
		/// MatchKeyColumnElement is a template layout, and MatchKeyColumnsParent is where copies of
		/// it are placed.
		/// </summary>
		[SerializeField]
		[Header ("Match Key Prompt")]
		public Transform
			MatchKeyColumnsParent;

		[SerializeField]
		public MatchKeyColumnLayout 
			MatchKeyColumnElement;

		[SerializeField]
		[Header ("How It Works Prompt")]
		public TextMeshProUGUI
			HIWTitlelbl,
			HIWParagraph1lbl,
			HIWParagraph2lbl,
			HIWParagraph3lbl;

		/// <summary>
		/// These two colours are applied to deselected and selected states.
		/// </summary>
		[Header ("Color")]
		[SerializeField]
		public Color
			DeselectedColor,
			SelectionColor;

		/// <summary>
		/// Copy Prefabs (instantiate during plays)
		/// </summary>
		[Header ("Copy Prefabs")]
		[SerializeField]
		public AbstractLottoCardElement 
			PowerPrizeCardElement,
			LottoCardElement,
			VIPCardElement;
	}
}
