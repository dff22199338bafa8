/*
 * Shows a modal that reports how many BLAST letters were earned and the largest free-draw total
 * they can lead to, then reveals the won letters one by one. After load it fills the labels and
 * derives the subtitle total from the balloon game rules selected by the bonus ball count. Play in
 * slides the panel down, fades the blocker in and moves the host and disclaimer to the modal's
 * depth, and both are restored when the play-out tween ends. A tap on the blocker, armed only
 * after play in, dismisses the modal.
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
	public class FreeBlastsAchievedModalController : BaseLottoTK2DController
	{
		#region Constructor
		public FreeBlastsAchievedModalController( FreeBlastsAchievedModalDataVO _data ) : base( "TK2D UPPERMODAL", "FreeBlastsAchievedModal_KProc.prefab", new string[] { "LibraryLottoGameViewAssets" } )
		{
			m_DataVO = _data;
		}
		#endregion

		#region Vars
		private FreeBlastsAchievedModalDataVO m_DataVO;
		private LetterAchievedElement m_ActiveLetter;
		private FreeBlastsAchievedModalContent m_Content;
		#endregion


		#region ContentInits
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<FreeBlastsAchievedModalContent>();

			m_Content.TitleLbl.text = "You got " + m_DataVO.BonusBallsAcquired + " BLAST letters!";

			//add up the possible free plays based on the number of balls acquired
			int wMaxPossibleWinnings = 0;

			//the reward index is the same as the number of balls acquired
			BalloonGameRulesVO wGameRules = AppContent.Instance.AppData.GamePlayBlastMode.BalloonGameRules[ m_DataVO.BonusBallsAcquired ];

			// The rules entry is indexed directly by BonusBallsAcquired, so that count must be a
			// valid index into BalloonGameRules.
			int wTotalPossibleRewards = wGameRules.Rewards.Count;
			int wTotalRewardsPicked = wGameRules.Picks;
			// The loop sums the last Picks entries of Rewards, walking down from the final index:
			// with Rewards [1, 2, 3, 5, 10] and Picks 2, start is 4 and end is 2, so it adds 10
			// and 5 for 15. A Picks of 0 gives 0.
			int wTotalRewardsStart = wTotalPossibleRewards - 1;
			int wTotalRewardsEnd = wTotalRewardsStart - wTotalRewardsPicked;

			for( int i = wTotalRewardsStart; i > wTotalRewardsEnd; --i )
			{
				wMaxPossibleWinnings += wGameRules.Rewards[i];
			}

			m_Content.SubTitleLbl.text = "You could earn up to " + wMaxPossibleWinnings + " free draws!";
		}
		#endregion

		#region Play In
		protected override void PlayIn()
		{
			//Setting the sound to be played
			AppContent.Instance.AudioManager.Play( "LBWINMU1.wav" );
			AppContent.Instance.AudioManager.Play( "LBWOOSH2.wav" );

			//tell host to setup for play in
			AppContent.Instance.HostController.SetHostPosAndDepth( 0, m_Content.transform.position.z, 1, false, true, false );

			// The host and the disclaimer are moved to the modal's z so they render with it, and
			// PlayOutComplete restores both.
			AppContent.Instance.DisclaimerController.SetDepth( m_Content.transform.position );

			Vector3 wInitModalPos = m_Content.ModalTransform.position;

			Vector3 wModalPos = wInitModalPos;

			// The panel enters from one screen height above its resting position with no delay.
			wInitModalPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

			m_Content.ModalTransform.position = wInitModalPos;

			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove( wModalPos, .5f )
				.SetEase( Ease.OutBack )
				.OnComplete( PlayInComplete );

			//fade blocker
			m_Content.BlockerSprite.color = new Color( 0f, 0f, 0f, 0f );
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade( .85f, .5f )
				.SetEase( Ease.OutQuad );
		}
		#endregion

		#region Post Play In Init
		protected override void InitAfterPlayInComplete()
		{
			base.InitAfterPlayInComplete();

			AppContent.Instance.HostController.PlaySequencedAnimations( new string[]{ "WhilePulled_2.anim", "WhilePulled_5.anim", "WhilePulled_9.anim", "After_Pulled_3.anim"}, false, true );
			int i = 0;
			int winningBonusCount = m_DataVO.WinningBonuses.Count;
			// The delay grows only for letters that are shown, so won letters appear 0.3 s apart
			// with no gaps: flags [true, false, true] show letter 0 at 0.3 s and letter 2 at 0.6
			// s. LetterElements needs at least as many entries as WinningBonuses.
			float wLetterShowDelay = 0.3f;
			for( ; i < winningBonusCount; i++ )
			{
				bool wHasWon = m_DataVO.WinningBonuses[i];
				if( wHasWon )
				{
					m_Content.LetterElements[i].Show( wLetterShowDelay );
					wLetterShowDelay += 0.3f;
				}
			}

			// The blocker is armed only after play in, so taps during the entry animation are
			// ignored.
			m_Content.Blocker.OnPressed += HandleBlockerOnPressed;
		}
		#endregion

		private void HandleBlockerOnPressed( object _sender, InteractionEventArgs _args )
		{
			// Detaching first means a second tap cannot call ClearSelf again.
			m_Content.Blocker.OnPressed -= HandleBlockerOnPressed;

			ClearSelf();
		}

		#region PlayOut
		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play( "LBWOOSH3.wav" );

			Vector3 wModalPos = m_Content.ModalTransform.position;

			wModalPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove( wModalPos, .5f )
				.SetEase( Ease.InBack )
				.OnComplete( PlayOutComplete );

			//fade blocker out
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade( 0f, .5f )
				.SetEase( Ease.InQuad );
		}

		protected override void PlayOutComplete()
		{
			// Restoring only after the play-out tween completes keeps the host at modal depth
			// until the panel has gone.
			AppContent.Instance.HostController.RestoreHostPosAndDepth( false, true );
			AppContent.Instance.DisclaimerController.RestoreDepth();
			base.PlayOutComplete();
		}
		#endregion

		#region Teardown
		protected override void DisposeSelf()
		{
			// Tweens are killed so none of them keeps running on the disposed modal; removing the
			// blocker handler again does nothing if a tap already removed it.
			m_Content.ModalTransform.DOKill();
			m_Content.BlockerSprite.DOKill();

			//Remove Listeners
			m_Content.Blocker.OnPressed -= HandleBlockerOnPressed;

			m_DataVO = null;

			base.DisposeSelf();
		}
		#endregion

	}
}
