/*
 * Shows a list of suggested accounts and lets the user pick one, open an email confirmation
 * prompt, or close the modal. The constructor stores the list. After the prefab loads, the body
 * text is filled in and the hidden template is cloned once per suggestion. The two buttons only
 * respond after the slide-in ends. Choosing a cell or submitting the prompt stores an email in
 * ConfirmedEmail and raises OnAccountSelected. Closing raises OnCancelled. Each handler detaches
 * listeners first, so a second tap cannot act twice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Altetia.UGUI.Controls;
using Altetia.Command;
using Altetia.AssetManagement;
using Altetia.Util;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class AccountSuggestionModalController : AbstractModalController
	{
		#region CONST
		#endregion
		
		#region VARS
		private AccountSuggestionModalContent m_Content;
		/// <summary>
		/// Comes straight from the caller without a copy or null check. CreateSuggestionCells reads
		/// its Count.
		/// </summary>
		private List<AccountSuggestionVO> m_Suggestions;
		private List<AccountSuggestionCell> m_SuggestionCells;
		private EmailConfirmationPromptController m_EmailConfirmationPrompt;
		/// <summary>
		/// Set before OnAccountSelected is raised, so subscribers can read ConfirmedEmail inside
		/// their handler.
		/// </summary>
		private string m_ConfirmedEmail;
		#endregion

		#region PROPS
		public string ConfirmedEmail { get { return(m_ConfirmedEmail); } set { m_ConfirmedEmail = value; } }
		#endregion

		#region EVENTS
		public event EventHandler OnCancelled;
		public event EventHandler OnAccountSelected;
		#endregion

		/// ==========================================
		/// Class Init
		/// ==========================================
		#region CLASS INIT
		public AccountSuggestionModalController(List<AccountSuggestionVO> _data) : base("UGUI USER LOGIN", "AccountSuggestionModal_KProc.prefab", new string[]{"LibraryL22UserLoginAssets"})
		{
			m_Suggestions = _data;
		}
		#endregion

		/// ==========================================
		/// Core Functionality
		/// ==========================================
		#region CORE FUNCTIONALITY
		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Inserted at index 0 so the loader appears before any other preload step. PlayIn
			// hides it again.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			m_Content = GetContent<AccountSuggestionModalContent>();

			// Scale Panel
			m_Content.Visuals.localScale = AspectRatioUtil.GetFullScale();
			// Assigning the panel here gives this modal the base class slide animation.
			ContentVisuals = m_Content.Visuals;

			// Cell Setup
			m_Content.AccountSuggestionCell.gameObject.SetActive(false);

			m_Content.BodyLbl.text =
				"Good news!\n\n" +
				"It looks like you've already set up an account with us.\n" +
				"Please confirm the email address you would like to proceed with below, or create a new account to get started.";

			// Create Cells
			CreateSuggestionCells();
		}
		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();
			base.PlayIn();
		}
		protected override void InitAfterPlayInComplete()
		{
			// Only the buttons are wired here. Cell handlers are already attached in
			// CreateSuggestionCells.
			AddListeners ();
		}
		private void HandleCreateAccountBtnOnClick(object sender, UGUIInteractionEventArgs e){
			RemoveListeners ();
			// The modal stays open under the prompt. Its listeners come back only if the prompt is
			// cancelled.
			ShowEmailConfirmationPrompt ();
		}
		private void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e){
			AppContent.Instance.AudioManager.Play ("LBBTN3.wav");
			RemoveListeners ();

			// Subscribers are notified before ClearSelf runs.
			EventHandlerExtensions.Dispatch(this.OnCancelled, this);
			ClearSelf();
		}
		private void AddListeners() {
			m_Content.CreateAccountBtn.OnClick += HandleCreateAccountBtnOnClick;
			m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
		}
	
		private void RemoveListeners() {
			m_Content.CreateAccountBtn.OnClick -= HandleCreateAccountBtnOnClick;
			m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
			// Cell handlers are also detached, so after any choice the cells stop responding. The
			// cancel path of the prompt re-attaches them.
			if (m_SuggestionCells != null) {
				foreach (AccountSuggestionCell cell in m_SuggestionCells) {
					cell.OnClick -= HandleOnCellPressed;
				}
			}
		}
		private void CreateSuggestionCells() {
			int size = m_Suggestions.Count;
			m_SuggestionCells = new List<AccountSuggestionCell>();

			for (int i = 0; i < size; i ++) {
				// Each cell clones the hidden template, and an empty list creates no cells. Labels
				// are one-based, so index 0 gives "Account 1:".
				AccountSuggestionCell cell = (AccountSuggestionCell) GameObject.Instantiate (m_Content.AccountSuggestionCell);

				cell.gameObject.SetActive (true);
				cell.Init (m_Content.SuggestionContent, "Account " + (i + 1) + ":");
				cell.DataVO = m_Suggestions[i];
				cell.OnClick += HandleOnCellPressed;

				m_SuggestionCells.Add (cell);
			}
		}
		private void RemoveSuggestionCells() {
			if (m_SuggestionCells != null) {
				// Each cell is unsubscribed before it is disposed, and its slot is nulled before
				// the whole list is dropped.
				for (int i = 0; i < m_SuggestionCells.Count; i++) {
					m_SuggestionCells [i].OnClick -= HandleOnCellPressed;
					m_SuggestionCells [i].Dispose ();
					m_SuggestionCells [i] = null;
				}
				m_SuggestionCells = null;
			}
		}

		private void HandleOnCellPressed(object _sender, UGUIInteractionEventArgs _args){
			RemoveListeners ();

			AccountSuggestionCell cell = (AccountSuggestionCell)_sender;
			// The sender is cast without a check, so this handler must only be attached to
			// AccountSuggestionCell events.
			m_ConfirmedEmail = cell.DataVO.Email;
			EventHandlerExtensions.Dispatch(this.OnAccountSelected, this);
			ClearSelf();
		}
		#endregion

		/// ==========================================
		/// Dispose
		/// ==========================================
		#region DISPOSE
		protected override void DisposeSelf()
		{
			if (m_EmailConfirmationPrompt != null) {
				m_EmailConfirmationPrompt.Dispose ();
				m_EmailConfirmationPrompt = null;
			}
			OnAccountSelected = null;
			OnCancelled = null;
			// The cells go first and the list becomes null, so the null check in RemoveListeners
			// skips the cell loop.
			RemoveSuggestionCells();
			RemoveListeners();
			m_Content = null;
			base.DisposeSelf();
		}

		private void ShowEmailConfirmationPrompt() {
			// Any earlier prompt is disposed, so only one prompt is open and subscribed at a time.
			if (m_EmailConfirmationPrompt != null) {
				m_EmailConfirmationPrompt.Dispose ();
				m_EmailConfirmationPrompt = null;
			}
			m_EmailConfirmationPrompt = AppContent.Instance.ContentManager.Show<EmailConfirmationPromptController> (new EmailConfirmationPromptController(), false);
			m_EmailConfirmationPrompt.OnCancelled += HandleEmailConfirmationCancelEmail;
			m_EmailConfirmationPrompt.OnSubmitted += HandleEmailConfirmationSubmitEmail;
		}
		private void HandleEmailConfirmationCancelEmail(object _sender, EventArgs _args) {
			m_EmailConfirmationPrompt.OnCancelled -= HandleEmailConfirmationCancelEmail;
			m_EmailConfirmationPrompt.OnSubmitted -= HandleEmailConfirmationSubmitEmail;
			m_EmailConfirmationPrompt = null;
			// AddListeners only restores the buttons. The cells are subscribed again separately
			// because RemoveListeners detached them.
			this.AddListeners ();
			if (m_SuggestionCells != null) {
				foreach (AccountSuggestionCell cell in m_SuggestionCells) {
					cell.OnClick += HandleOnCellPressed;
				}
			}
		}
		private void HandleEmailConfirmationSubmitEmail(object _sender, EventArgs _args) {
			m_EmailConfirmationPrompt.OnCancelled -= HandleEmailConfirmationCancelEmail;
			m_EmailConfirmationPrompt.OnSubmitted -= HandleEmailConfirmationSubmitEmail;
			m_ConfirmedEmail = m_EmailConfirmationPrompt.EmailAddress;
			m_EmailConfirmationPrompt = null;
			// ClearSelf is not called on this path, so the modal stays until its owner disposes
			// it.
			EventHandlerExtensions.Dispatch(OnAccountSelected, this);
		}
		#endregion
	}
}
