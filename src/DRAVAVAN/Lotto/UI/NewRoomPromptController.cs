/*
 * Shows a prompt announcing a newly available theme room described by a ThemeVO. Creating it
 * reports the unlock to Google conversion tracking and as a Facebook level event. Preloading adds
 * the theme's bundles and a loader, and after load the theme art and name are applied. The modal
 * drops in from above, and Back or Play Now records the choice in SwitchToNewRoom before calling
 * ClearSelf. The modal then slides downward, after which the theme_unlock placement is called.
 * Callers read NewRoomID and SwitchToNewRoom.
 */
using DG.Tweening;
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using Altetia.UGUI.Controls;

using System.Collections.Generic;
using DRAVAVAN.Lotto.Facebook;

namespace DRAVAVAN.Lotto.UI
{
	public class NewRoomPromptController : BaseLottoTK2DController
	{
		public string NewRoomID
		{
			get { return m_DataVO.ID; }
		}

		/// <summary>
		/// True only after Play Now is pressed. Back and InitAfterPrefabLoadComplete both set it
		/// false.
		/// </summary>
		public bool SwitchToNewRoom
		{
			get { return m_bSwitchToNewRoom; }
		}

		private ThemeVO m_DataVO;

		private bool m_bSwitchToNewRoom;

		private NewRoomPromptContent m_Content;

		public NewRoomPromptController(ThemeVO _data) : base("TK2D PROMPT", "NewRoomPrompt_KProc.prefab")
		{
			m_DataVO = _data;

			// ID and name joined by an underscore, so ID "7" and name "Beach" give "7_Beach". The
			// same string goes to both trackers.
			string newRoomLevel = m_DataVO.ID + "_" + m_DataVO.Name;

			//google conversion tracking
			AppContent.Instance.GoogleConversionTrackingManager.ReportConversion(AppContent.Instance.AppData.Api.GoogleTrackingConversionId,
				AppContent.Instance.AppData.Api.GoogleTrackingConversionLabel_OnThemeUnlock,
				newRoomLevel,
				AppContent.Instance.AppData.Api.GoogleTrackingConversionIsRepeatable_OnThemeUnlock);

			Dictionary<string, object> eventParam = new Dictionary<string, object>();
			eventParam.Add ("fb_level", newRoomLevel);
			FacebookManager.Instance.TrackEvent ("fb_mobile_level_achieved", 1.0f, eventParam);
		}
	
		protected override void PreloadContentHook(SequentialCommand _contentRequiredAssetsCommand, LibraryHandle _libraryHandle)
		{
			// Three libraries derived from one bundle ID: "Forest" yields "Forest", "ForestGame"
			// and "ForestCollections".
			_libraryHandle.AddLibraries(new string[] { m_DataVO.BundleID, m_DataVO.BundleID + "Game", m_DataVO.BundleID + "Collections" });

			_contentRequiredAssetsCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));

			base.PreloadContentHook(_contentRequiredAssetsCommand, _libraryHandle);
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<NewRoomPromptContent>();

			// set custom background art/color
			tk2dSpriteCollectionData scdBackground = AssetManager.Instance.GetManagedComponent<tk2dSpriteCollectionData>(m_DataVO.SCDBackgroundID);
			// Swaps in the theme's background collection while keeping the sprite name already set
			// in the prefab, so that collection must contain a sprite of that name.
			m_Content.ThemeSprite.SetSprite(scdBackground, m_Content.ThemeSprite.CurrentSprite.name);
			AbstractAssetPlatformSwapper.SwapShader(m_Content.ThemeSprite.gameObject);

			m_Content.ThemeLbl.text = m_DataVO.Name;

			m_bSwitchToNewRoom = false;
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();

			var audio = "LBWINMU1.wav";
			AppContent.Instance.AudioManager.Play(audio);

			var tempPos = m_Content.ModalTransform.position;
			var outPos = tempPos;

			// Starts the modal one screen height above its resting position, which outPos keeps as
			// the tween target.
			tempPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

			m_Content.ModalTransform.position = tempPos;

			m_Content.ModalTransform.DOKill();
			// A half-second drop with overshoot after a half-second delay. PlayInComplete runs
			// when it lands.
			m_Content.ModalTransform.DOMove(outPos, 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(PlayInComplete);

			// The blocker starts as fully transparent black and fades to 0.85 alpha alongside the
			// drop.
			m_Content.BlockerSprite.color = new Color(0, 0, 0, 0);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.5f);
		}

		protected override void InitAfterPlayInComplete()
		{
			base.InitAfterPlayInComplete();

			m_Content.BackBtn.OnPressed += HandleBackBtnOnPressed;
			m_Content.PlayNowBtn.OnPressed += HandlePlayNowBtnOnPressed;
		}

		private void HandlePlayNowBtnOnPressed(object sender, InteractionEventArgs e)
		{
			// Each button handler unsubscribes itself, so a second press is ignored.
			m_Content.PlayNowBtn.OnPressed -= HandlePlayNowBtnOnPressed;

			m_bSwitchToNewRoom = true;

			ClearSelf();
		}

		private void HandleBackBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			m_Content.BackBtn.OnPressed -= HandleBackBtnOnPressed;

			m_bSwitchToNewRoom = false;

			ClearSelf();
		}

		protected override void PlayOut()
		{
			var tempPos = m_Content.ModalTransform.position;

			// The target is one screen height below wherever the modal currently is.
			tempPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(tempPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void PlayOutComplete()
		{
			// The placement call runs before the base completion handler.
			AppContent.Instance.PlacementManager.CallPlacement("theme_unlock");

			base.PlayOutComplete();
		}

		protected override void DisposeSelf()
		{
			m_Content.BackBtn.OnPressed -= HandleBackBtnOnPressed;
			m_Content.PlayNowBtn.OnPressed -= HandlePlayNowBtnOnPressed;

			// Killing the tweens stops a running slide from invoking PlayOutComplete or
			// PlayInComplete after disposal.
			m_Content.ModalTransform.DOKill();
			m_Content.BlockerSprite.DOKill();

			base.DisposeSelf();
		}
	}
}
