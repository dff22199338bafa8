/*
 * Draws an expandable menu row whose label, divider and rotating arrow follow its AppMenuItemVO,
 * and whose child cells sit in a masked container that opens when the item is selected. A click
 * flips IsSelected, and the resulting "IsSelected" binding event rotates the arrow and tweens the
 * mask and layout height open or shut. When Data is first assigned, the heights are set without
 * animation. If the item starts selected, a snap is queued for LateUpdate so the height can be
 * measured again once the children exist.
 */
using DG.Tweening;
using Altetia.Audio;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.AppMenu
{
	public class ClickableArrowAppMenuCell : AbstractAppMenuCell, ICellParent
	{
		//--------------------------------------
		// PUBLIC PROPERTIES
		//--------------------------------------

		public RectTransform ChildContainer { get { return m_ChildContainer; } }

		public RectTransform ChildMask { get { return m_ChildMask; } }

		//--------------------------------------
		// SERIALIZED PRIVATE VARIABLES
		//--------------------------------------

		[SerializeField]
		private RectTransform m_ChildContainer;

		[SerializeField]
		private RectTransform m_ChildMask;

		[SerializeField]
		private RectTransform m_Background;

		[SerializeField]
		private TextMeshProUGUI m_LabelTxt;

		[SerializeField]
		private RectTransform m_Arrow;

		[SerializeField]
		private GameObject m_Divider;

		//--------------------------------------
		// PRIVATE VARIABLES
		//--------------------------------------

		private float m_TweenTime = 0.6f;
		/// <summary>
		/// Holds the running height tween so a new toggle can pause it before starting the opposite
		/// one.
		/// </summary>
		private Sequence m_ChildSequence;
		private float m_OriginalFontSize;
		private bool m_SnapChildrenPending;

		//--------------------------------------
		// INITIALIZATION
		//--------------------------------------

		public override void Awake()
		{
			base.Awake();

			m_OriginalFontSize = m_LabelTxt.fontSize;
		}

		private void LateUpdate()
		{
			// Children are built after Data is assigned, so the snapped height is taken again once
			// they exist and the container has been laid out.
			if (m_SnapChildrenPending)
			{
				m_SnapChildrenPending = false;
				LayoutRebuilder.ForceRebuildLayoutImmediate(ChildContainer);
				UpdateChildren(false);
			}
		}

		//--------------------------------------
		// PUBLIC METHODS
		//--------------------------------------

		public override void OnPointerClick(PointerEventData eventData)
		{
			// The flag is flipped before the callback runs, so the callback sees the new selection
			// state.
			Data.IsSelected = !Data.IsSelected;

			TriggerCallback();

			DispatchOnClick();
		}

		//--------------------------------------
		// EVENT HANDLERS
		//--------------------------------------

		protected override	void HandleOnPropertyChanged(object sender, Altetia.Data.BindingEventArgs e)
		{
			base.HandleOnPropertyChanged(sender, e);

			switch (e.PropertyName)
			{
				case "IsSelected":
					// Cancels any queued snap so it cannot jump the height to its final value over
					// the animation started below.
					m_SnapChildrenPending = false;
					UpdateArrow();
					UpdateChildren(true);
					break;
			}
		}

		//--------------------------------------
		// PRIVATE METHODS
		//--------------------------------------

		protected override void UpdateData()
		{
			base.UpdateData();

			UpdateLabel();
			UpdateArrow();
			UpdateDivider();

			UpdateChildren(false);
			m_SnapChildrenPending = Data.IsSelected;
		}

		protected override void UpdateScale()
		{
			base.UpdateScale();

			m_LabelTxt.fontSize = m_OriginalFontSize * Data.Scale;
		}

		private void UpdateLabel()
		{
			m_LabelTxt.text = Data.Label;
		}
		
		private void UpdateArrow()
		{
			// Selecting rotates the arrow to -90 degrees on z and deselecting returns it to 0,
			// both over m_TweenTime with an OutExpo ease.
			float angle = Data.IsSelected ? -90f : 0f;
			m_Arrow.DOLocalRotate(new Vector3(0f, 0f, angle), m_TweenTime).SetEase(Ease.OutExpo);
		}

		private void UpdateDivider()
		{
			if (m_Divider != null)
			{
				m_Divider.SetActive(Data.ShowDivider);
			}
		}

		private void UpdateChildren(bool animate)
		{
			// The row's minimum height is its base height plus the child container's laid-out
			// height when open, or plus zero when closed. For example, a base of 80 with a
			// 240-high container gives 320 open and 80 closed.
			float childHeight = Data.IsSelected ? ChildContainer.rect.height : 0f;
			float minHeight = m_OriginalMinHeight + childHeight;

			if (!animate)
			{
				ChildMask.sizeDelta = new Vector2(ChildMask.sizeDelta.x, childHeight);	
				m_LayoutElement.minHeight = minHeight;
				return;
			}

			// Pausing the earlier sequence leaves the mask at its current size, and the new
			// sequence tweens on from there.
			if (m_ChildSequence != null)
			{
				m_ChildSequence.Pause();	
			}

			m_ChildSequence = DOTween.Sequence();
			m_ChildSequence.Insert(
				0f,
				ChildMask.DOSizeDelta(new Vector2(ChildMask.sizeDelta.x, childHeight), m_TweenTime).SetEase(Ease.OutExpo)
			);
			m_ChildSequence.Insert(
				0f, 
				m_LayoutElement.DOMinSize(new Vector2(m_LayoutElement.minWidth, minHeight), m_TweenTime).SetEase(Ease.OutExpo)
			);
		}

	}

}
