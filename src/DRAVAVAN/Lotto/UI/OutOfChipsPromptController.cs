/*
 * Drives the out-of-chips prompt. After the prefab loads it caches the content, and PlayIn drops
 * the modal from one screen height above while fading a black blocker up to 85% opacity. Button
 * subscriptions are made in InitAfterPlayInComplete, not at load. Each button handler unsubscribes
 * all three handlers and calls ClearSelf before anything else. Get-more then logs the seconds
 * since the last out-of-chips time and opens the store on its chips page, and the prize-wheel
 * button opens the minigame. PlayOut slides the modal down one screen height and fades the blocker
 * out.
 */
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine;
using Altetia.Util;
using DRAVAVAN.Lotto.Data;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Command;

namespace DRAVAVAN.Lotto.UI
{
	public class OutOfChipsPromptController : BaseLottoTK2DController
	{
		/// <summary>
		/// Set in InitAfterPrefabLoadComplete; every later method dereferences it, so none of them
		/// may run before the prefab has loaded.
		/// </summary>
		OutOfChipsPromptContent m_Content = null;

		public OutOfChipsPromptController() : base("TK2D PROMPT", "OutOfChipsPrompt_KProc.prefab", "LibraryMainViewAssets") {}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<OutOfChipsPromptContent>();
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Index 0 puts the loader ahead of any commands already in the preload sequence, so
			// "LOADING" shows while they run; PlayIn hides it again.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();

			AppContent.Instance.AudioManager.Play("LBALERT2.wav");

			Vector3 tGoalPosition = m_Content.ModalTransform.position;
			// Start is the goal raised by the camera's screen height, e.g. goal y 0 with a height
			// of 768 starts the modal at y 768 and drops it into place.
			Vector3 tStartPosition = tGoalPosition;

			tStartPosition.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.position = tStartPosition;

			// Stops any tween still running on the transform, such as an unfinished play-out, so
			// two moves never drive it at once.
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(tGoalPosition, 0.5f)
				.SetEase(Ease.OutBack)
				.OnComplete(PlayInComplete);

			// Resetting to fully transparent black makes the fade always begin from alpha 0,
			// whatever the prefab's sprite colour was.
			m_Content.BlockerSprite.color = new Color(0, 0, 0, 0);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);
		}

		protected override void InitAfterPlayInComplete()
		{
			base.InitAfterPlayInComplete();

			// Attaching here instead of at load keeps presses during the slide-in from being
			// handled.
			AddListeners();
		}

		void AddListeners()
		{
			m_Content.CloseBtn.OnPressed 		+= HandleCloseBtnOnPressed;
			m_Content.GetMoreBtn.OnPressed		+= HandleGetMoreBtnOnPressed;
			m_Content.PrizeWheelElement.ActiveBtn.OnPressed 	+= HandlePrizeWheelBtnOnPressed;
		}

		void RemoveListeners()
		{
			m_Content.CloseBtn.OnPressed 		-= HandleCloseBtnOnPressed;
			m_Content.GetMoreBtn.OnPressed 		-= HandleGetMoreBtnOnPressed;
			m_Content.PrizeWheelElement.ActiveBtn.OnPressed 	-= HandlePrizeWheelBtnOnPressed;
		}

		void HandleCloseBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");

			// Unsubscribing first keeps a second press on any of the three buttons from running a
			// handler after this prompt has begun clearing.
			RemoveListeners();

			ClearSelf();
		}

		void HandleGetMoreBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			Dictionary<string, object> tTrackingVariables = new Dictionary<string, object>();
			// Time.realtimeSinceStartup ignores time scale; e.g. 130.5 minus a stored 100.0 logs
			// "30.5".
			tTrackingVariables.Add("Duration", (Time.realtimeSinceStartup-AppContent.Instance.LastOutOfChipsTime).ToString());
			AppContent.Instance.TrackingManager.TrackEvent("GP_GetMoreChips", tTrackingVariables, TrackingConstants.SDK_LOTTO_SET);

			// Resets the reference point so the next logged duration is measured from this press.
			AppContent.Instance.LastOutOfChipsTime = Time.realtimeSinceStartup;

			RemoveListeners();

			ClearSelf();

			StoreModalDataVO tData = new StoreModalDataVO();
			tData.TargetPage = StoreModalDataVO.StorePage.CHIPS;

			StoreModalController tController = new StoreModalController(tData);
			AppContent.Instance.ContentManager.Show<StoreModalController>(tController);
		}

		void HandlePrizeWheelBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			RemoveListeners();

			ClearSelf();

			AppContent.Instance.ContentManager.Show<PrizeWheelMinigameController>(new PrizeWheelMinigameController());
		}

		protected override void PlayOut()
		{
			Vector3 tGoalPosition = m_Content.ModalTransform.position;

			// The goal is one screen height below the current position; Ease.InBack pulls back
			// slightly before the modal leaves.
			tGoalPosition.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(tGoalPosition, 0.5f)
				.SetEase(Ease.InBack)
				.OnComplete(PlayOutComplete);

			m_Content.BlockerSprite.DOKill();
			// Fades alongside the 0.5 s move; only the move's completion calls PlayOutComplete.
			m_Content.BlockerSprite.DOFade(0, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void DisposeSelf()
		{
			// Removing handlers that are not subscribed does nothing, so this is harmless after a
			// button handler has already unsubscribed.
			RemoveListeners();

			base.DisposeSelf();
		}
	}
}
