/*
 * Shows a popup comparing the account that will be deleted with the one that will remain after
 * merging, and reports the user's choice through OnContinue or OnCancelled. The constructor picks
 * both accounts from the suggestion list by type; button handlers are added only after the
 * slide-in finishes, and each press removes them before dispatching and clearing the popup.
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
using System;
using System.Collections.Generic;

using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
	public class MergeAccountErrorController : AbstractErrorController
	{
		public event EventHandler			OnCancelled;
		public event EventHandler			OnContinue;

		public AccountMergeSuggestionVO		DeletedAccount;
		public AccountMergeSuggestionVO		FinalAccount;
		
		private MergeAccountErrorContent	m_Content;

		private List<AccountMergeSuggestionVO>		m_DataListVO;

		public MergeAccountErrorController(List<AccountMergeSuggestionVO> _data) : base("UGUI USER LOGIN", "MergeAccountError_KProc.prefab", "LibraryL22UserLoginAssets")
		{
			m_DataListVO = _data;

			// Expects one entry typed "previous" and one typed "final"; a later entry of the same
			// type replaces an earlier one and other types are ignored.
			// InitAfterPrefabLoadComplete reads both, so neither may be left null.
			for (int i = 0; i < m_DataListVO.Count; i++)
			{
				var vo = m_DataListVO[i];

				if (vo.Type == "previous")
				{
					DeletedAccount = vo;
				}
				else if (vo.Type == "final")
				{
					FinalAccount = vo;
				}
			}
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<MergeAccountErrorContent>();

			//Scale the visuals to the aspect ratio.
			m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();

			ContentVisuals = m_Content.Visuals;

			// Defaults shown when an account has a null or empty email.
			m_Content.DeleteAccountEmailLbl.text = "Guest User";
			m_Content.FinalAccountEmailLbl.text = "Guest User";

			if (DeletedAccount.Email != null && DeletedAccount.Email != string.Empty)
			{
				m_Content.DeleteAccountEmailLbl.text = DeletedAccount.Email;
			}

			// "N0" adds group separators and no decimals, e.g. 1234567 becomes 1,234,567 under a
			// culture using commas.
			m_Content.DeleteAccountTokensLbl.text = DeletedAccount.TokenTotal.ToString("N0");

			if (FinalAccount.Email != null && FinalAccount.Email != string.Empty)
			{
				m_Content.FinalAccountEmailLbl.text = FinalAccount.Email;
			}

			m_Content.FinalAccountTokensLbl.text = FinalAccount.TokenTotal.ToString("N0");
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();
			base.PlayIn();
		}

		protected override void InitAfterPlayInComplete()
		{
			// Subscribing only here keeps presses during the slide-in from firing.
			AddListeners();
		}

		private void HandleContinueBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			// Removed before dispatching so a second press cannot dispatch again while the popup
			// is closing.
			RemoveListeners();

			OnContinue.Dispatch(this);

			ClearSelf();
		}

		private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");

			RemoveListeners();

			OnCancelled.Dispatch(this);

			ClearSelf();
		}

		private void AddListeners()
		{
			m_Content.ContinueBtn.OnClick += HandleContinueBtnOnClick;
			m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
		}

		private void RemoveListeners()
		{
			m_Content.ContinueBtn.OnClick -= HandleContinueBtnOnClick;
			m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
		}

		protected override void DisposeSelf()
		{
			// Also covers disposal without a press; the events are then cleared so subscribers are
			// released.
			RemoveListeners();

			OnContinue = null;
			OnCancelled = null;

			m_Content = null;

			base.DisposeSelf();
		}
	}
}
