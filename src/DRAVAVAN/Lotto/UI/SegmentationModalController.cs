/*
 * Shows a RedeemedSegmentVO in the prompt group. The preload shows the loader first and, when the
 * segment has an image path, appends a command that receives this controller and loads the image.
 * The texture is therefore in place by the time InitAfterPrefabLoadComplete fills in the image,
 * copy, reward icon and amount. After play-in, a tracking event named after the segment is sent
 * and Collect is wired; pressing Collect clears the modal.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Shows a segment promotion the server already redeemed for the player: its image (loaded
	/// before the modal shows), its copy and the chips or tokens it added.
	/// </summary>
	public class SegmentationModalController : BaseLottoTK2DController
	{
		private RedeemedSegmentVO m_DataVO;
		private SegmentationModalContent m_Content;

		public SegmentationModalController(RedeemedSegmentVO _data)
			: base("TK2D PROMPT", "SegmentationModal_KProc.prefab", "LibraryCommonAssets", "LibrarySegmentationModalAssets")
		{
			m_DataVO = _data;
		}

		/// <summary>
		/// Set by the image load of the preload; null when the segment has no image or it failed to
		/// load.
		/// </summary>
		public Texture2D SegmentationTexture { get; set; }

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));

			// A null or empty path skips the load, leaving SegmentationTexture null and the image
			// hidden.
			if (!string.IsNullOrEmpty(m_DataVO.ImagePath))
			{
				// Appended, so it runs after the commands already queued, and after the loader
				// inserted at index 0.
				_preloadContentCommand.AppendCommand(new LoadSegmentationImageCommand(m_DataVO.ImagePath, this));
			}
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<SegmentationModalContent>();

			if (SegmentationTexture != null)
			{
				m_Content.SegmentImage.material.mainTexture = SegmentationTexture;
			}
			// The image object is active only when a texture arrived.
			m_Content.SegmentImage.gameObject.SetActive(SegmentationTexture != null);

			m_Content.CopyLbl.text = m_DataVO.Copy;
			// Example: Quantity 1500 shows "1,500" under an English culture.
			m_Content.RewardLbl.text = m_DataVO.Quantity.ToString("N0");
			m_Content.ChipIcon.SetActive(m_DataVO.RewardType == RewardTypeConstants.REWARD_TYPE_CHIPS);
			// Reward types other than chips and tokens show neither icon.
			m_Content.TokenIcon.SetActive(m_DataVO.RewardType == RewardTypeConstants.REWARD_TYPE_TOKENS);
			// A quantity of zero or less hides the amount label.
			m_Content.RewardLbl.gameObject.SetActive(m_DataVO.Quantity > 0);
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

			Vector3 modalPos = m_Content.ModalTransform.position;
			Vector3 startPos = modalPos;
			startPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.position = startPos;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(modalPos, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);

			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);
		}

		protected override void InitAfterPlayInComplete()
		{
			// The event name is "Segment_" followed by the segment value.
			AppContent.Instance.TrackingManager.TrackEvent("Segment_" + m_DataVO.Segment, null, TrackingConstants.SDK_LOTTO_SET);
			m_Content.CollectBtn.OnPressed += HandleCollectBtnOnPressed;
		}

		private void HandleCollectBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			// Detached first, so a second press during play-out cannot call ClearSelf again.
			m_Content.CollectBtn.OnPressed -= HandleCollectBtnOnPressed;
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			ClearSelf();
		}

		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

			Vector3 endPos = m_Content.ModalTransform.position;
			endPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(endPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void DisposeSelf()
		{
			if (m_Content != null)
			{
				m_Content.CollectBtn.OnPressed -= HandleCollectBtnOnPressed;
				m_Content.ModalTransform.DOKill();
				m_Content.BlockerSprite.DOKill();
				m_Content = null;
			}

			m_DataVO = null;
			// Only the reference is dropped; the Texture2D itself is not destroyed here.
			SegmentationTexture = null;
			base.DisposeSelf();
		}
	}
}
