/*
 * Drives the DOTween show and hide animations of the lotto card screen. Init and InitStart record
 * each element's laid-out position as its target, then move it to a start pose off screen or at
 * zero scale. Each Start/Show/Hide method then returns a Sequence that tweens between these stored
 * poses. Init must run before StartIntro, and InitStart before StartMain, because StartMain tweens
 * the bars to positions only InitStart records. Completion handlers deactivate elements once they
 * are no longer visible: the intro container after StartMain, and the step-one card after
 * ShowStepTwo.
 */
using DG.Tweening;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game.LottoCards {

	/// <summary>
	/// View lotto cards transition manager.
	/// </summary>
	[System.Serializable]
	public class ViewLottoCardsTransitionManager {
		/// <summary>
		/// Raised from a callback placed 0.9 seconds into the StartIntro sequence.
		/// </summary>
		public event System.EventHandler OnRequestProgressBarShow;

		//----------------
		// Data Containers
		//----------------

		[Header("RectTransforms")]
		public RectTransform	IntroContainer;
		public RectTransform	AnimCenter;
		public RectTransform	AnimLeft;
		public RectTransform	AnimRight;
		public RectTransform 	AnimPop;
		public RectTransform    AnimPowerPrize;
		public RectTransform	BannerPop;
		public RectTransform	TopBar;
		public RectTransform	BottomBar;
		public RectTransform	LottoCard;                  // Lotto card - step 1
		public RectTransform	LottoCardStep2;             // Lotto card - step 2
		public RectTransform	LottoCardContainer;
		public RectTransform	ContestBannerContainer;
		public RectTransform    PowerPrizeBall;

		[Header("Modifiers")]
		private Vector2 		m_cashLeftFinalPos;
		private Vector2 		m_cashLeftStartPos;
		private Vector2 		m_cashRightFinalPos;
		private Vector2 		m_cashRightStartPos;
		private Vector2 		m_logoFinalPos;
		private Vector2 		m_logoStartPos;
		private float			m_logoStartScale;
		private float			m_logoFinalScale;
		private float			m_popStartScale;
		private float			m_popFinalScale;
		private Vector2 		m_lottoCardFinalPos;		// Final animation position of step 1
		private Vector2 		m_lottoCardStartPos;		// Starting animation position of step 1
		private Vector2 		m_lottoCardPeekPos;
		private Vector2 		m_lottoCardStep2StartPos;	// Starting animation position of step 2
		private Vector2 		m_lottoCardStep2FinalPos;	// Final animation position of step 2
		private float			m_lottoCardPeekScale;
		private float			m_lottoCardFinalScale;
		private Vector2			m_topBarFinalPos;
		private Vector2			m_topBarStartPos;
		private Vector2			m_bottomBarFinalPos;
		private Vector2			m_bottomBarStartPos;

		/// <summary>
		/// View transition manager constructor.
		/// </summary>
		public ViewLottoCardsTransitionManager() {
		}

		/// <summary>
		/// Initialize.
		/// </summary>
		public void Init() {
			// Init reads current anchoredPositions as final targets, so it must run while elements
			// still sit at their laid-out positions; a second call would take the start poses as
			// targets.
			var maskContainerParent = AnimLeft.transform.parent as RectTransform;
			float maskContainerWidth = maskContainerParent.rect.width;

			var maskContainerCenter = maskContainerWidth * 0.5f;
			float leftWidth		= AnimLeft.rect.width * 0.5f;
			float rightWidth 	= AnimRight.rect.width * 0.5f;

			// With a centred anchor and pivot, a parent 1000 wide and AnimLeft 300 wide give
			// min(-150, -350) = -350, so the panel's left edge meets the parent's left edge; a
			// panel wider than the parent, e.g. 1200, gives min(-600, 100) = -600, so its right
			// edge meets the centre.
			float x1 = Mathf.Min(-leftWidth, -maskContainerCenter + leftWidth);
			float x2 = Mathf.Max(rightWidth, maskContainerCenter - rightWidth);
			m_cashLeftFinalPos 	= new Vector2(x1, 0.0f);
			// Each side panel starts one full panel width further outward, so it slides in from
			// beyond its final spot.
			m_cashLeftStartPos 	= new Vector2(m_cashLeftFinalPos.x - AnimLeft.rect.width, m_cashLeftFinalPos.y);
			m_cashRightFinalPos = new Vector2(x2, 0.0f);
			m_cashRightStartPos = new Vector2(m_cashRightFinalPos.x + AnimRight.rect.width, m_cashRightFinalPos.y );

			m_logoFinalPos		= AnimCenter.anchoredPosition;
			m_logoStartPos		= new Vector2(m_logoFinalPos.x, m_logoFinalPos.y - 100.0f);
			m_logoStartScale	= 0.0f;
			m_logoFinalScale	= 1.0f;

			m_popStartScale		= 0.0f;
			m_popFinalScale		= 1.0f;

			// Init Step1
			m_lottoCardFinalPos = LottoCard.anchoredPosition;
			// The step-one card comes to rest 25 units below its laid-out position.
			m_lottoCardFinalPos.y -= 25f;
			// The card starts at y -750, StartIntro raises it to the peek height of -512, and
			// StartMain moves it to the final position.
			m_lottoCardStartPos	= new Vector2(m_lottoCardFinalPos.x, -750.0f);
			m_lottoCardPeekPos	= new Vector2(m_lottoCardFinalPos.x, -512.0f);

			// Init Step2
			m_lottoCardStep2FinalPos = LottoCardStep2.anchoredPosition;
			// Step two waits 1500 units to the right and stays inactive until ShowStepTwo.
			m_lottoCardStep2StartPos = new Vector2(m_lottoCardStep2FinalPos.x + 1500, m_lottoCardStep2FinalPos.y);

			m_lottoCardPeekScale				= 0.8f;
			m_lottoCardFinalScale				= 1.0f;
			AnimLeft.anchoredPosition			= m_cashLeftStartPos;
			AnimRight.anchoredPosition			= m_cashRightStartPos;
			AnimCenter.anchoredPosition			= m_logoStartPos;
			AnimCenter.transform.localScale		= Vector3.one * m_logoStartScale;
			LottoCard.anchoredPosition			= m_lottoCardStartPos;
			// The card container starts at 0.8 scale; StartMain grows it to 1.
			LottoCardContainer.localScale 		= Vector3.one * m_lottoCardPeekScale;
			LottoCardStep2.anchoredPosition		= m_lottoCardStep2StartPos;
			LottoCardStep2.gameObject.SetActive(false);

			AnimPop.localScale = Vector3.one * m_popStartScale;
			AnimPowerPrize.localScale = Vector3.zero;

			// The contest banner starts inactive at zero scale; ShowContestBanner activates it
			// before scaling it up.
			ContestBannerContainer.gameObject.SetActive(false);
			ContestBannerContainer.localScale = Vector3.zero;

			PowerPrizeBall.localScale = Vector3.zero;
			PowerPrizeBall.gameObject.SetActive(false);
		}

		/// <summary>
		/// Initialize at the start of the game.
		/// </summary>
		public void InitStart() {
			// Init Top / Bottom Bars
			m_topBarFinalPos = TopBar.anchoredPosition;
			// Each bar is pushed off screen by its own height: the top bar upward, the bottom bar
			// downward.
			m_topBarStartPos = new Vector2(m_topBarFinalPos.x, m_topBarFinalPos.y + TopBar.rect.height);
			m_bottomBarFinalPos = BottomBar.anchoredPosition;
			m_bottomBarStartPos = new Vector2(m_bottomBarFinalPos.x, m_bottomBarFinalPos.y - BottomBar.rect.height);

			TopBar.anchoredPosition = m_topBarStartPos;
			BottomBar.anchoredPosition = m_bottomBarStartPos;

			BannerPop.transform.localScale = Vector3.one * m_popStartScale;
		}

		/// <summary>
		/// After a 0.5 second gap, the side panels slide in while the logo rises 100 units and
		/// grows from zero. At 0.9 seconds the card moves to its peek height and the progress bar
		/// request fires.
		/// </summary>
		public Sequence StartIntro() {
			Sequence sequence = DOTween.Sequence();
			sequence.Insert(0.5f, AnimLeft.DOAnchorPos(m_cashLeftFinalPos, 0.7f));
			sequence.Insert(0.5f, AnimRight.DOAnchorPos(m_cashRightFinalPos, 0.7f));
			sequence.Insert(0.5f, AnimCenter.DOAnchorPos(m_logoFinalPos, 0.7f).SetEase(Ease.OutBack));
			sequence.Insert(0.5f, AnimCenter.DOScale(m_logoFinalScale, 0.7f).SetEase(Ease.OutBack));
			sequence.Insert(0.5f, AnimPop.DOScale(m_popFinalScale, 0.5f).SetEase(Ease.InOutExpo));
			sequence.Insert(0.5f, AnimPowerPrize.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
			sequence.Insert(0.9f, LottoCard.DOAnchorPos(m_lottoCardPeekPos, 0.5f));
			sequence.InsertCallback(0.9f, RequestProgressBarShow);
			return sequence;
		}

		public Sequence ShowContestBanner() {
			Sequence sequence = DOTween.Sequence();
			ContestBannerContainer.gameObject.SetActive(true);
			sequence.Insert(0.0f, ContestBannerContainer.DOScale(1f, 0.5f).SetEase(Ease.OutBack));
			return sequence;
		}

		/// <summary>
		/// The banner is left active at zero scale, unlike HidePowerPrizeBall, which deactivates
		/// its target.
		/// </summary>
		public Sequence HideContestBanner() {
			Sequence sequence = DOTween.Sequence();
			sequence.Insert(0.0f, ContestBannerContainer.DOScale(0f, 0.5f).SetEase(Ease.InBack));
			return sequence;
		}

		/// <summary>
		/// Reverses the intro: the logo and pops shrink at 0, the card rises and grows at 0.2, the
		/// panels leave at 0.4, and the bars enter at 0.6. The banner pop at 1.12 ends the sequence
		/// at 1.62 seconds, after which IntroContainer is deactivated.
		/// </summary>
		public Sequence StartMain() {
			Sequence sequence = DOTween.Sequence();

			sequence.Insert(0.0f, AnimCenter.DOAnchorPos(m_logoStartPos, 0.7f).SetEase(Ease.InBack));
			sequence.Insert(0.0f, AnimCenter.DOScale(m_logoStartScale, 0.7f).SetEase(Ease.InBack));
			sequence.Insert(0.0f, AnimPop.DOScale(m_popStartScale, 0.5f).SetEase(Ease.InOutExpo));
			sequence.Insert(0.0f, AnimPowerPrize.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack));
			sequence.Insert(0.2f, LottoCard.DOAnchorPos(m_lottoCardFinalPos, 0.5f));
			sequence.Insert(0.2f, LottoCardContainer.DOScale(m_lottoCardFinalScale, 0.5f));
			sequence.Insert(0.4f, AnimRight.DOAnchorPos(m_cashRightStartPos, 0.7f));
			sequence.Insert(0.4f, AnimLeft.DOAnchorPos(m_cashLeftStartPos, 0.7f));
			sequence.Insert(0.6f, TopBar.DOAnchorPos(m_topBarFinalPos, 0.7f));
			sequence.Insert(0.6f, BottomBar.DOAnchorPos(m_bottomBarFinalPos, 0.7f));
			sequence.Insert(1.12f, BannerPop.DOScale(m_popFinalScale, 0.5f).SetEase(Ease.InOutExpo));
			sequence.OnComplete(HandleIntroSequenceOnComplete);

			return sequence;
		}

		/// <summary>
		/// Step two slides in from the right. Its completion deactivates the step-one card, so only
		/// step two remains.
		/// </summary>
		public Sequence ShowStepTwo() {
			LottoCardStep2.gameObject.SetActive(true);
			
			Sequence sequence = DOTween.Sequence();
			sequence.Insert(0.0f, LottoCardStep2.DOAnchorPos(m_lottoCardStep2FinalPos, 0.8f).SetEase(Ease.OutExpo));
			sequence.OnComplete(HandleShowStepTwoComplete);

			return sequence;
		}

		public Sequence ShowPowerPrizeBall() {
			// Each call tweens scale from whatever value the ball currently has, so a show started
			// mid-hide grows from that partial scale.
			DOTween.Kill(PowerPrizeBall);
			PowerPrizeBall.gameObject.SetActive(true);

			Sequence sequence = DOTween.Sequence();
			sequence.Insert(0.0f, PowerPrizeBall.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
			return sequence;
		}

		public Sequence HidePowerPrizeBall() {
			DOTween.Kill(PowerPrizeBall);

			Sequence sequence = DOTween.Sequence();
			sequence.Insert(0.0f, PowerPrizeBall.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack));
			// The ball is deactivated only after it has shrunk, so ShowPowerPrizeBall reactivates
			// it first.
			sequence.OnComplete(() => { PowerPrizeBall.gameObject.SetActive(false); });
			return sequence;
		}

		//---------------
		// Event Handlers
		//---------------

		private void HandleIntroSequenceOnComplete() {
			IntroContainer.gameObject.SetActive(false);
		}

		private void RequestProgressBarShow() {

			Debug.Log("[PP] - Requesting Progress Bar Show");
			// Dispatch is called with this instance as the sender.
			this.OnRequestProgressBarShow.Dispatch(this);
		}

		private void HandleShowStepTwoComplete() {
			LottoCard.gameObject.SetActive(false);
		}
	}
}
