/*
 * Shows a configurable error popup described by a GenericErrorDataVO. Once the prefab loads,
 * InitAfterPrefabLoadComplete hands the content's Visuals to the base slide animation, toggles the
 * sub-header and buttons from the data's flags, copies the text and subscribes click handlers.
 * Each click runs the matching callback; the close button, and any action button whose auto-close
 * flag is set, then unsubscribes the handlers and clears the popup.
 */
using UnityEngine;

using Altetia.Command;
using Altetia.AssetManagement;

using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Command;

using Altetia.UGUI.Controls;

using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class GenericErrorController : AbstractErrorController
	{
		/// <summary>
		/// Button row widths keyed to the highest-numbered visible action button; only the x of the
		/// container's size is changed.
		/// </summary>
		private const float 				ONE_BUTTON_SIZE = 675.0f;
		private const float					TWO_BUTTON_SIZE = 1050.0f;
		private const float					THREE_BUTTON_SIZE = 1175.0f;

		private GenericErrorContent			m_Content;
		
		private GenericErrorDataVO			m_DataVO;


		/// <summary>
		/// A null group falls back to the "UGUI ERROR" group; the prefab and asset library are
		/// fixed.
		/// </summary>
		public GenericErrorController(GenericErrorDataVO _data, string _overrideGroup = null) : base(_overrideGroup != null ? _overrideGroup : "UGUI ERROR", "GenericError_KProc.prefab", "LibraryGenericErrorAssets")
		{
			m_DataVO = _data;
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<GenericErrorContent>();

			//Scale the visuals to the aspect ratio.
			m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();

			// Must be set here so the base PlayIn and PlayOut have a target.
			ContentVisuals = m_Content.Visuals;
			
			m_Content.SubHeaderLabel.gameObject.SetActive(m_DataVO.ShouldShowSubHeader);

			m_Content.CloseButton.gameObject.SetActive(m_DataVO.ShouldShowCloseBtn);
			m_Content.ActionButtonOne.gameObject.SetActive(m_DataVO.ShouldShowActionBtnOne);
			m_Content.ActionButtonTwo.gameObject.SetActive(m_DataVO.ShouldShowActionBtnTwo);
			m_Content.ActionButtonThree.gameObject.SetActive(m_DataVO.ShouldShowActionBtnThree);

			// The key fields are assigned straight to the labels as display text.
			m_Content.HeaderLabel.text = m_DataVO.HeaderKey;
			m_Content.MessageLabel.text = m_DataVO.MessageKey;

			if (m_DataVO.ShouldShowSubHeader)
			{
				m_Content.SubHeaderLabel.text = m_DataVO.SubHeaderKey;
			}

			if (m_DataVO.ShouldShowCloseBtn)
			{
				m_Content.CloseButton.OnClick += HandleCloseButtonOnClick;
			}

			// Starts from the prefab's size, so with no action button visible the width stays
			// unchanged.
			var buttonContainerSizeDelta = m_Content.ButtonContainer.sizeDelta;

			if (m_DataVO.ShouldShowActionBtnOne)
			{
				m_Content.ActionButtonOne.OnClick += HandleActionButtonOneOnClick;
				m_Content.ActionButtonOneLabel.text = m_DataVO.ActionKeyOne;
				buttonContainerSizeDelta.x = ONE_BUTTON_SIZE;
			}

			if (m_DataVO.ShouldShowActionBtnTwo)
			{
				m_Content.ActionButtonTwo.OnClick += HandleActionButtonTwoOnClick;
				m_Content.ActionButtonTwoLabel.text = m_DataVO.ActionKeyTwo;
				buttonContainerSizeDelta.x = TWO_BUTTON_SIZE;
			}

			// Each shown button overwrites the width, so the last true flag wins: buttons one and
			// three shown gives 1175, button two alone gives 1050.
			if (m_DataVO.ShouldShowActionBtnThree)
			{
				m_Content.ActionButtonThree.OnClick += HandleActionButtonThreeOnClick;
				m_Content.ActionButtonThreeLabel.text = m_DataVO.ActionKeyThree;
				buttonContainerSizeDelta.x = THREE_BUTTON_SIZE;
			}

			m_Content.ButtonContainer.sizeDelta = buttonContainerSizeDelta;
		}

		private void HandleCloseButtonOnClick(object sender, UGUIInteractionEventArgs e)
		{
			if (m_DataVO.ActionCallbackClose != null)
			{
				m_DataVO.ActionCallbackClose();
			}

			CloseGenericError();
		}

		private void HandleActionButtonOneOnClick(object sender, UGUIInteractionEventArgs e)
		{
			if (m_DataVO.ActionCallbackOne != null)
			{
				m_DataVO.ActionCallbackOne();
			}

			// Without auto-close the popup stays open and its handlers stay subscribed after the
			// callback.
			if (m_DataVO.AutoCloseActionBtnOne)
			{
				CloseGenericError();
			}
		}

		private void HandleActionButtonTwoOnClick(object sender, UGUIInteractionEventArgs e)
		{
			if (m_DataVO.ActionCallbackTwo != null)
			{
				m_DataVO.ActionCallbackTwo();
			}

			if (m_DataVO.AutoCloseActionBtnTwo)
			{
				CloseGenericError();
			}
		}

		private void HandleActionButtonThreeOnClick(object sender, UGUIInteractionEventArgs e)
		{
			if (m_DataVO.ActionCallbackThree != null)
			{
				m_DataVO.ActionCallbackThree();
			}

			if (m_DataVO.AutoCloseActionBtnThree)
			{
				CloseGenericError();
			}	
		}

		private void CloseGenericError()
		{
			RemoveListeners();
			ClearSelf();
		}

		/// <summary>
		/// Unsubscribes under the same flags used to subscribe, so only handlers actually added are
		/// removed.
		/// </summary>
		private void RemoveListeners()
		{
			if (m_DataVO.ShouldShowCloseBtn)
			{
				m_Content.CloseButton.OnClick -= HandleCloseButtonOnClick;
			}

			if (m_DataVO.ShouldShowActionBtnOne)
			{
				m_Content.ActionButtonOne.OnClick -= HandleActionButtonOneOnClick;
			}

			if (m_DataVO.ShouldShowActionBtnTwo)
			{
				m_Content.ActionButtonTwo.OnClick -= HandleActionButtonTwoOnClick;
			}

			if (m_DataVO.ShouldShowActionBtnThree)
			{
				m_Content.ActionButtonThree.OnClick -= HandleActionButtonThreeOnClick;
			}
		}

		protected override void DisposeSelf()
		{
			// m_DataVO is cleared here, so RemoveListeners must not run after disposal since it
			// reads the data's flags.
			m_Content = null;

			m_DataVO = null;

			base.DisposeSelf();
		}
	}
}
