/*
 * Plays a celebration when a collection item is earned. A chest and a winning tile fly in, the
 * tile moves over the chest, and then the item and a star burst grow out while the texts slide in.
 * Tween completion callbacks chain the steps: PlayIn, then OnTileInAnimationComplete, then
 * OnTileOverAnimationComplete, then OnCItemGrowInComplete, which calls PlayInComplete.
 * InitAfterPlayInComplete tracks the unlock, enables tapping the blocker and starts the star burst
 * spin. A tap calls ClearSelf. PlayOut slides the modal down one screen, and PlayOutComplete
 * restores the host and disclaimer depths.
 */
using UnityEngine;
using System;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using Altetia.Util;
using Altetia.AssetManagement;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.Util;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Command;
using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class CollectionItemAchievedModalController : BaseLottoTK2DController
	{
		/// <summary>
		/// Captured while the Sizer is still active, because it is deactivated right afterwards.
		/// </summary>
		private Bounds m_SizerBounds;
		private CollectionItemAchievedModalDataVO m_DataVO;
		/// <summary>
		/// Computed in PlayIn and reached by the grow tween in OnTileOverAnimationComplete.
		/// </summary>
		private float m_CollectionItemScale;
		/// <summary>
		/// This is the shared material, so the outline colour set on it also affects every other
		/// renderer that uses it.
		/// </summary>
		private Material m_FontMaterial;
		private CollectionItemAchievedModalContent m_Content;
		/// <summary>
		/// Fires the per-frame star burst rotation and the delayed crowd sound. DisposeSelf
		/// disposes it.
		/// </summary>
		private UpdateHandle m_UpdateHandle;

		public CollectionItemAchievedModalController (CollectionItemAchievedModalDataVO _data) : base("TK2D UPPERMODAL", "CollectionItemAchievedModal_KProc.prefab", new string[] {"LibraryCommonAssets", "LibraryCollectionsAnimations"})
		{
			m_DataVO = _data;
			m_UpdateHandle = UpdateHandle.Create("Collection Item Achieved Modal");
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			m_Content = GetContent<CollectionItemAchievedModalContent> ();
			m_FontMaterial = m_Content.TitleLbl.GetComponent<Renderer> ().sharedMaterial;
 			m_FontMaterial.SetColor("_OutlineColor", ColorUtil.HexToColor24(m_DataVO.ThemeInstanceData.Theme.CarouselBaseColor));

			m_Content.TitleLbl.text = m_DataVO.TitleMessage;
			m_Content.SubTitleLbl.text = m_DataVO.SubTitleMessage;
			m_Content.CollectionItemLbl.text = m_DataVO.CollectionItemDisplayName;
			m_Content.WinningElementLbl.text = m_DataVO.CollectionNumber.ToString();
			// The particles stay hidden until the tile reaches its final position.
			m_Content.StarParticles.gameObject.SetActive(false);
			m_Content.StarParticles.Stop();

			m_SizerBounds = m_Content.Sizer.bounds;
			m_Content.Sizer.gameObject.SetActive (false);
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();
			AppContent.Instance.AudioManager.Play ("LBWINMU3.wav");
			AppContent.Instance.AudioManager.Play ("LBWOOSH2.wav");
			m_Content.TopText.gameObject.SetActive (false);
			m_Content.BottomText.gameObject.SetActive (false);

			AppContent.Instance.HostController.SetHostPosAndDepth(0, m_Content.transform.position.z, 1f, false, true, false);

			AppContent.Instance.DisclaimerController.SetDepth(m_Content.transform.position);

			tk2dSpriteCollectionData achievementModalSprites = AssetManager.Instance.GetManagedComponent<tk2dSpriteCollectionData>(m_DataVO.ThemeInstanceData.Theme.SCDCollectionsID);
			m_Content.CollectionItem.SetSprite(achievementModalSprites, m_DataVO.CollectionItemSpriteName);

			AbstractAssetPlatformSwapper.SwapShader(m_Content.CollectionItem.gameObject);
			Bounds itemBounds = m_Content.CollectionItem.GetComponent<Renderer>().bounds;
			// If the sizer is 2 by 3 and the item is 4 by 3, xScale is 0.5 and yScale is 1, so the
			// item scales to 0.5. Capping at 1 means a small item is never enlarged.
			float xScale = m_SizerBounds.size.x / itemBounds.size.x;
			float yScale = m_SizerBounds.size.y / itemBounds.size.y;

			m_CollectionItemScale = Mathf.Min(Mathf.Min(xScale, yScale), 1f);
			// The item starts at zero scale so it can grow in later.
			m_Content.CollectionItem.scale = Vector3.zero;

			Vector3 chestSpawnPoint = m_DataVO.ChestSpawnPoint;
			// x and y come from the data, but z stays at the content's depth so draw order is
			// kept. The tile below does the same.
			chestSpawnPoint.z = m_Content.ChestAnimationTransform.position.z;

			Vector3 chestScale = new Vector3(.32f, .32f, 1);
			m_Content.ChestAnimationTransform.position = chestSpawnPoint;
			m_Content.ChestAnimationTransform.localScale = chestScale;

			Vector3 tileSpawnPoint = m_DataVO.TileSpawnPoint;
			tileSpawnPoint.x += 0.295f;
			tileSpawnPoint.y += 0.35f;
			tileSpawnPoint.z = m_Content.WinningElementTransform.position.z;
			m_Content.WinningElementTransform.position = tileSpawnPoint;
			m_Content.StarBurst.gameObject.SetActive(false);
			AppContent.Instance.HostController.PlaySequencedAnimations(new string [] {"WhilePulled_2.anim", "WhilePulled_5.anim", "WhilePulled_6.anim", "WhilePulled_9.anim", "After_Pulled_3.anim"}, false, true);

			// ANIMATION
			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			// The blocker starts from the transparent colour set above. The chest and tile wait
			// 0.6 s and then move for 1.5 s, so they arrive at about 2.1 s.
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);

			m_Content.ChestAnimationTransform.DOKill();
			m_Content.ChestAnimationTransform.DOMove(m_Content.FinalChestPositionTransform.position, 1.5f).SetEase(Ease.InOutQuad).SetDelay(0.6f);
			m_Content.ChestAnimationTransform.DOScale(1f, 1.5f).SetEase(Ease.InOutQuad).SetDelay(0.6f);

			m_Content.WinningElementTransform.DOKill();
			// Only the tile tween carries the callback. The chest tweens share its delay and
			// duration, so they finish at the same moment.
			m_Content.WinningElementTransform.DOMove(m_Content.FinalTilePositionTransform.position, 1.5f).SetEase(Ease.InOutQuad).SetDelay(0.6f).OnComplete(OnTileInAnimationComplete);
		}

		private void OnTileInAnimationComplete()
		{
			m_Content.StarParticles.gameObject.SetActive(true);
			m_Content.StarParticles.Play();
			Vector3 target = m_Content.FinalChestPositionTransform.position;
			target.z = m_Content.WinningElementTransform.position.z;
			// The tile's next target is the chest's final position, 0.2 to the right, at the
			// tile's own depth.
			target.x += 0.2f;

			m_Content.WinningElementTransform.DOKill();
			// This takes 0.5 s of delay plus 1 s of movement before the chest opens.
			m_Content.WinningElementTransform.DOMove(target, 1f).SetEase(Ease.InOutQuad).SetDelay(0.5f).OnComplete(OnTileOverAnimationComplete);
		}

		private void OnTileOverAnimationComplete()
		{
			AppContent.Instance.AudioManager.Play ("LBCOPEN.wav");
			m_Content.ChestAnimation.Play();
			m_Content.WinningElementGO.SetActive(false);
			m_Content.StarBurst.gameObject.SetActive(true);
			m_Content.CollectionItem.gameObject.SetActive(true);

			Vector3 targetPosition = m_Content.WinningElementTransform.position;
			Vector3 targetScale = m_Content.StarBurst.localScale;
			targetPosition.z = m_Content.StarBurst.position.z;
			m_Content.StarBurst.position = targetPosition;
			// The star burst starts where the tile ended. Only x and y now switch to the final
			// tile position, while z keeps the star burst's depth.
			targetPosition.x = m_Content.FinalTilePositionTransform.position.x;
			targetPosition.y = m_Content.FinalTilePositionTransform.position.y;

			m_Content.StarBurst.DOKill();
			m_Content.StarBurst.DOMove(targetPosition, 2f).SetEase(Ease.OutQuad).SetDelay(0.5f);
			m_Content.StarBurst.DOScale(targetScale, 2f).SetEase(Ease.OutQuad).SetDelay(0.5f);

			targetPosition = m_Content.WinningElementTransform.position;
			targetPosition.z = m_Content.CollectionItem.transform.position.z;
			m_Content.CollectionItem.transform.position = targetPosition;
			targetPosition.x = m_Content.FinalTilePositionTransform.position.x;
			targetPosition.y = m_Content.FinalTilePositionTransform.position.y;

			m_Content.CollectionItem.transform.DOKill();
			m_Content.CollectionItem.transform.DOMove(targetPosition, 2f).SetEase(Ease.OutQuad).SetDelay(0.5f);
			m_Content.CollectionItem.DOKill();
			// Only this tween carries the callback, which fires after 0.5 s of delay plus 2 s of
			// growth.
			m_Content.CollectionItem.DOScale(new Vector3(m_CollectionItemScale, m_CollectionItemScale, 1f), 2f).SetEase(Ease.OutQuad).SetDelay(0.5f).OnComplete(OnCItemGrowInComplete);

			targetPosition = m_Content.TopText.position;
			// The text is placed 3 units above its authored position and tweened back to it. The
			// bottom text mirrors this from 3 units below.
			targetPosition.y += 3f;
			m_Content.TopText.gameObject.SetActive(true);
			Vector3 originalTopPos = m_Content.TopText.position;
			m_Content.TopText.position = targetPosition;
			m_Content.TopText.DOKill();
			m_Content.TopText.DOMove(originalTopPos, 0.8f).SetEase(Ease.OutBack).SetDelay(0.7f);

			targetPosition = m_Content.BottomText.position;
			targetPosition.y -= 3f;
			m_Content.BottomText.gameObject.SetActive(true);
			Vector3 originalBottomPos = m_Content.BottomText.position;
			m_Content.BottomText.position = targetPosition;
			m_Content.BottomText.DOKill();
			m_Content.BottomText.DOMove(originalBottomPos, 0.8f).SetEase(Ease.OutBack).SetDelay(0.7f);
		}

		private void OnCItemGrowInComplete()
		{
			AppContent.Instance.AudioManager.Play ("LBCLCT.wav");
			// The crowd sound plays 0.2 s after the collect sound, without holding up
			// PlayInComplete.
			m_UpdateHandle.CallLaterSeconds(0.2f, delegate {
				AppContent.Instance.AudioManager.Play ("LBCROWD6.wav");
			});
			PlayInComplete();
			AppContent.Instance.TutorialManager.ShowTutorial ("TCTutorial01", null, null);
		}

		protected override void InitAfterPlayInComplete()
		{
			base.InitAfterPlayInComplete();
			// Tracks the collection number and the theme name with the unlock event.
			var collectionDataSet = new System.Collections.Generic.Dictionary<string, object> ();
			collectionDataSet.Add ("Item", m_DataVO.CollectionNumber.ToString ());
			collectionDataSet.Add ("Theme", m_DataVO.ThemeInstanceData.Theme.Name);
			AppContent.Instance.TrackingManager.TrackEvent ("GP_Treasure_Unlocked", collectionDataSet, TrackingConstants.SDK_LOTTO_SET);
			m_Content.Blocker.OnPressed += HandleBlockerOnPressed;
			m_UpdateHandle.OnUpdate += HandleOnUpdate;
		}

		private void HandleOnUpdate(object _sender, EventArgs _args)
		{
			// This spins the star burst at 5 degrees per second around z, in the negative
			// direction.
			m_Content.StarBurst.Rotate(0, 0, -5 * Time.deltaTime);
		}

		private void HandleBlockerOnPressed(object _sender, InteractionEventArgs _args)
		{
			// The handler unsubscribes first, so taps during PlayOut cannot call ClearSelf again.
			m_Content.Blocker.OnPressed -= HandleBlockerOnPressed;
			ClearSelf();
		}

		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play ("LBWOOSH3.wav");
			Vector3 offset = m_Content.ModalTransform.position;
			// Moving down by the full screen height takes the modal out of view.
			offset.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(offset, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void PlayOutComplete()
		{
			// Host, disclaimer and placement are restored only after the slide-out tween
			// completes.
			AppContent.Instance.HostController.RestoreHostPosAndDepth(false, true);
			AppContent.Instance.DisclaimerController.RestoreDepth();
			AppContent.Instance.PlacementManager.CallPlacement("collect_item", false);
			base.PlayOutComplete();
		}

		protected override void DisposeSelf()
		{
			// Every tween this modal started is killed, so no completion callback runs after
			// disposal.
			m_Content.CollectionItem.transform.DOKill();
			m_Content.CollectionItem.DOKill();
			m_Content.StarBurst.DOKill();
			m_Content.WinningElementTransform.DOKill();
			m_Content.ChestAnimationTransform.DOKill();
			m_Content.BlockerSprite.DOKill();
			m_Content.TopText.DOKill();
			m_Content.BottomText.DOKill();

			if(m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			// Unsubscribing again does no harm if the tap handler has already done so.
			m_Content.Blocker.OnPressed -= HandleBlockerOnPressed;
			m_DataVO = null;
			base.DisposeSelf();
		}
	}
}
