/*
 * Moves a login screen's top elements up and its bottom element down off-screen, then tweens them
 * back in or out with DOTween. Init must run first because it fills the start and end position
 * lists that both sequences read. Those lists are filled by index, so they line up with
 * TopElements.
 */
using DG.Tweening;
using DRAVAVAN.Lotto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Created specifically for authentication transitions.
	/// </summary>
	[Serializable]
	public class ViewLoginTransitionManager
	{
#pragma warning disable 0649
		[SerializeField]
		public List<RectTransform> TopElements;

		[SerializeField]
		public RectTransform BottomElement;

		[SerializeField]
		public TMPro.TextMeshProUGUI DesctiptionLbl;

		private List<Vector2> m_TopElementStarPos = new List<Vector2>();
		private List<Vector2> m_TopElementEndPos = new List<Vector2>();
		private Vector2 m_BottomElementStartPos;
		private Vector2 m_BottomElementEndPos;
#pragma warning restore 0649

		/// <summary>
		/// Start positions are the on-screen positions as authored. Each element is then pushed 800
		/// units away, so the screen begins hidden with a transparent description until the intro
		/// plays.
		/// </summary>
		public void Init()
		{
			Vector2 anchorPos = BottomElement.anchoredPosition;
			m_BottomElementStartPos = anchorPos;
			anchorPos.y -= 800;
			BottomElement.anchoredPosition = anchorPos;
			m_BottomElementEndPos = anchorPos;

			for(int i = 0; i < TopElements.Count; i++)
			{
				anchorPos = TopElements[i].anchoredPosition;
				m_TopElementStarPos.Add(anchorPos);
				anchorPos.y += 800;
				TopElements[i].anchoredPosition = anchorPos;
				m_TopElementEndPos.Add(anchorPos);
			}

			DesctiptionLbl.color = new Color(DesctiptionLbl.color.r, DesctiptionLbl.color.g, DesctiptionLbl.color.b, 0);
		}

		public Sequence StartIntro()
		{
			Sequence intro = DOTween.Sequence();
			intro.Insert(0.75f, BottomElement.DOAnchorPos(m_BottomElementStartPos, 0.5f));

			for(int i = 0; i < TopElements.Count; i++)
			{
				// Top elements start 0.15 seconds apart, at 1.0, 1.15, 1.3 and so on, and each
				// move lasts 0.5 seconds.
				intro.Insert(1f + (i * 0.15f), TopElements[i].DOAnchorPos(m_TopElementStarPos[i], 0.5f));
			}

			intro.Insert(1.25f, DesctiptionLbl.DOFade(1, 0.5f));
			return intro;
		}

		public Sequence StartOutro()
		{
			Sequence outro = DOTween.Sequence();
			outro.Insert(0.25f, BottomElement.DOAnchorPos(m_BottomElementEndPos, 0.4f));

			for(int i = TopElements.Count - 1; i >= 0; i--)
			{
				// Insert times depend only on the index, so the first element still leaves first,
				// at 0.15, 0.25 and so on, whatever the loop order.
				outro.Insert(0.15f + (i * 0.1f), TopElements[i].DOAnchorPos(m_TopElementEndPos[i], 0.4f));
			}

			outro.Insert(0f, DesctiptionLbl.DOFade(0, 0.25f));
			return outro;
		}
	}
}
