/*
 * Minimal prompt controller. It loads the generic error prefab and library, and takes its content
 * and visuals root after load. Button listeners attach after the play-in. Each click handler logs
 * once and unsubscribes itself without closing the prompt. Dispose detaches the handlers before
 * the base cleanup.
 */
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.UGUI.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class TemplateContentController : AbstractPromptController
	{
		private TemplateContent m_Content;

		public TemplateContentController()
			: base("UGUI PROMPT",
				   "GenericError_KProc.prefab",
				   new string[] { "LibraryGenericErrorAssets" })
		{
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<TemplateContent>();

			ContentVisuals = m_Content.Visuals;
		}

		override protected void InitAfterPlayInComplete()
		{
			AddListeners();
		}

		private void HandleCloseButtonOnClick(object sender, UGUIInteractionEventArgs e)
		{
			// Self-removal means each button logs at most once per AddListeners call.
			m_Content.CloseButton.OnClick -= HandleCloseButtonOnClick;
			Debug.Log("Close Button Clicked");
		}

		private void HandleActionButtonOnClick(object sender, UGUIInteractionEventArgs e)
		{
			m_Content.ActionButton.OnClick -= HandleActionButtonOnClick;
			Debug.Log("Action Button Clicked");
		}

		private void AddListeners()
		{
			m_Content.CloseButton.OnClick += HandleCloseButtonOnClick;
			m_Content.ActionButton.OnClick += HandleActionButtonOnClick;
		}

		private void RemoveListeners()
		{
			m_Content.CloseButton.OnClick -= HandleCloseButtonOnClick;
			m_Content.ActionButton.OnClick -= HandleActionButtonOnClick;
		}

		override protected void DisposeSelf()
		{
			// Handlers already removed by a click are simply skipped by -=.
			RemoveListeners();
			m_Content = null;
			base.DisposeSelf();
		}
	}
}
