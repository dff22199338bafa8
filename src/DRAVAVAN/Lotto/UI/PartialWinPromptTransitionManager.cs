/*
 * Animates the partial-win prompt's panels on and off screen with DOTween. Init must run first. It
 * records each active panel's authored position as its start, then moves it down to an offscreen
 * end position. StartIntro tweens the panels back to their start positions, ShowCloseButton fades
 * the close image in, and StartOurtro sends everything back to the end positions. Each method
 * builds and returns a Sequence for the caller to use.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	[System.Serializable]
	public class PartialWinPromptTransitionManager
	{
		[SerializeField]
		public RectTransform BankedTokens;
		[SerializeField]
		public RectTransform BankedTokenBalls;
		[SerializeField]
		public RectTransform MatchedLayout;
		[SerializeField]
		public RectTransform TodayLayout;
		[SerializeField]
		public RectTransform ProcessingLayout;
		[SerializeField]
		public List<RectTransform> BottomEffects;
		[SerializeField]
		public Image CloseButton;

		/// <summary>
		/// Start fields hold the authored on-screen positions, and End fields hold the shifted-down
		/// positions.
		/// </summary>
		private Vector2 m_BankedTokensStartPos;
		private Vector2 m_BankedTokensEndPos;
		private Vector2 m_MatchedLayoutStartPos;
		private Vector2 m_MatchedLayoutEndPos;
		private Vector2 m_TodayLayoutStartPos;
		private Vector2 m_TodayLayoutEndPos;
		private Vector2 m_ProcessingLayoutStartPos;
		private Vector2 m_ProcessingLayoutEndPos;
		private List<Vector2> m_BottomEffectsStartPos = new List<Vector2>();
		private List<Vector2> m_BottomEffectsEndPos = new List<Vector2>();

		/// <summary>
		/// Reads current positions, so it should run once while panels are still where they were
		/// authored. A second call would append to the bottom-effect lists again and take the
		/// shifted positions as starts.
		/// </summary>
		public void Init()
		{
			// Keeps the RGB and sets alpha to 0, hiding the button until ShowCloseButton fades it
			// in.
			CloseButton.color = new Color(CloseButton.color.r, CloseButton.color.g, CloseButton.color.b, 0f);
		
			if (BankedTokens.gameObject.activeSelf)
			{
				Vector2 tmp = BankedTokens.anchoredPosition;
				m_BankedTokensStartPos = tmp;
				// Example: an authored y of 200 gives a start of 200 and an end of -1400.
				tmp.y -= 1600f;
				BankedTokens.anchoredPosition = tmp;
				m_BankedTokensEndPos = tmp;


				// Balls start at zero scale so the intro can pop them in.
				BankedTokenBalls.localScale = Vector3.zero;
			}

			// An inactive panel keeps default (0,0) positions. If it became active after Init, the
			// sequences would move it toward (0,0).
			if (MatchedLayout.gameObject.activeSelf)
			{
				Vector2 tmp = MatchedLayout.anchoredPosition;
				m_MatchedLayoutStartPos = tmp;
				tmp.y -= 1600f;
				MatchedLayout.anchoredPosition = tmp;
				m_MatchedLayoutEndPos = tmp;
			}

			if (TodayLayout.gameObject.activeSelf)
			{
				Vector2 tmp = TodayLayout.anchoredPosition;
				m_TodayLayoutStartPos = tmp;
				tmp.y -= 1600f;
				TodayLayout.anchoredPosition = tmp;
				m_TodayLayoutEndPos = tmp;
			}

			if (ProcessingLayout.gameObject.activeSelf)
			{
				Vector2 tmp = ProcessingLayout.anchoredPosition;
				m_ProcessingLayoutStartPos = tmp;
				tmp.y -= 1600f;
				ProcessingLayout.anchoredPosition = tmp;
				m_ProcessingLayoutEndPos = tmp;
			}

			// Bottom effects are shifted by 500 whether or not they are active, and their
			// positions are stored per index.
			for (int i = 0; i < BottomEffects.Count; i++)
			{
				Vector2 tmp = BottomEffects[i].anchoredPosition;
				m_BottomEffectsStartPos.Add(tmp);
				tmp.y -= 500f;
				BottomEffects[i].anchoredPosition = tmp;
				m_BottomEffectsEndPos.Add(tmp);
			}
		}

		public Sequence StartIntro()
		{
			Sequence retVal = DOTween.Sequence();

			for (int i = 0; i < BottomEffects.Count; i++)
			{
				// Staggered starts at 0.5, 0.6, 0.7 s and so on, each lasting 0.5 s.
				retVal.Insert(0.5f + (i * 0.1f), BottomEffects[i].DOAnchorPos(m_BottomEffectsStartPos[i], 0.5f));
			}

			if (BankedTokens.gameObject.activeSelf)
			{
				retVal.Insert(0.75f, BankedTokens.DOAnchorPos(m_BankedTokensStartPos, 0.5f));
				// Starts at 1.25 s, just as the token slide (0.75 to 1.25 s) finishes, so the
				// balls pop in after the panel lands.
				retVal.Insert(1.25f, BankedTokenBalls.DOScale(1f, 0.5f).SetEase(Ease.OutBack));
			}
		
			if (MatchedLayout.gameObject.activeSelf)
			{
				retVal.Insert(1f, MatchedLayout.DOAnchorPos(m_MatchedLayoutStartPos, 0.5f).SetEase(Ease.OutBack));
			}

			if (TodayLayout.gameObject.activeSelf)
			{
				retVal.Insert(1f, TodayLayout.DOAnchorPos(m_TodayLayoutStartPos, 0.5f).SetEase(Ease.OutBack));
			}

			if (ProcessingLayout.gameObject.activeSelf)
			{
				retVal.Insert(1f, ProcessingLayout.DOAnchorPos(m_ProcessingLayoutStartPos, 0.5f).SetEase(Ease.OutBack));
			}
			return retVal;
		}

		public Sequence ShowCloseButton()
		{
			Sequence retVal = DOTween.Sequence();
			// The 1 s delay means the fade runs from 1 to 1.5 s within the sequence.
			retVal.Insert(0f, CloseButton.DOFade(1f, 0.5f).SetDelay(1f));
			return retVal;
		}

		/// <summary>
		/// Runs roughly in reverse of the intro. The close fade and ball shrink run from 0 to 0.5
		/// s, the tokens slide from 0.25 s, and the layouts leave from 0.35 s.
		/// </summary>
		public Sequence StartOurtro()
		{
			Sequence retVal = DOTween.Sequence();
			retVal.Insert(0, CloseButton.DOFade(0f, 0.5f));

			for (int i = 0; i < BottomEffects.Count; i++)
			{
				retVal.Insert(i * 0.1f, BottomEffects[i].DOAnchorPos(m_BottomEffectsEndPos[i], 0.5f));
			}

			if (BankedTokens.gameObject.activeSelf)
			{
				retVal.Insert(0, BankedTokenBalls.DOScale(0f, 0.5f).SetEase(Ease.InBack));
				retVal.Insert(0.25f, BankedTokens.DOAnchorPos(m_BankedTokensEndPos, 0.5f).SetEase(Ease.InBack));
			}

			if (MatchedLayout.gameObject.activeSelf)
			{
				retVal.Insert(0.35f, MatchedLayout.DOAnchorPos(m_MatchedLayoutEndPos, 0.5f).SetEase(Ease.InBack));
			}

			if (TodayLayout.gameObject.activeSelf)
			{
				retVal.Insert(0.35f, TodayLayout.DOAnchorPos(m_TodayLayoutEndPos, 0.5f).SetEase(Ease.InBack));
			}

			if (ProcessingLayout.gameObject.activeSelf)
			{
				retVal.Insert(0.35f, ProcessingLayout.DOAnchorPos(m_ProcessingLayoutEndPos, 0.5f).SetEase(Ease.InBack));
			}
			return retVal;
		}
	}
}
