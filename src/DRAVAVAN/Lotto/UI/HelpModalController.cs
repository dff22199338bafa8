/*
 * Shows a paged help modal for a theme. Preloading shows a loader. Once the prefab is loaded, all
 * paytables are hidden, and then one is enabled per theme jackpot, in order, with that jackpot's
 * bet. PlayIn raises the modal by one screen height, then tweens it back down while fading the
 * scrim in. After play-in, the page counter and the button listeners are set up. The arrows step a
 * counter whose modulo picks the visible page, and close detaches listeners and clears the modal.
 */
using DG.Tweening;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class HelpModalController : BaseLottoTK2DController
    {
        /// <summary>
        /// Unbounded counter; the visible page is currentPage modulo the page count, so it starts
        /// at a large multiple of the count to allow many left presses.
        /// </summary>
        private int currentPage;
        private HelpModalContent m_Content;
        private ThemeVO m_DataVO;

        public HelpModalController(ThemeVO _data) : base("TK2D PROMPT", "HelpModal_KProc.prefab", new string[] { "LibraryCommonAssets", "LibraryLottoGameViewAssets", "LibraryDailyRewardsPromptAssets", "LibraryCollectionsPromptAssets", "LibraryHelpModalAssets", "LibraryCollectionsAnimations" })
        {
            m_DataVO = _data;
        }

        protected override void PreloadContentHook(SequentialCommand _contentRequiredAssetsCommand, LibraryHandle _libraryHandle)
        {
            _contentRequiredAssetsCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();
            m_Content = base.GetContent<HelpModalContent>();

            // Hiding every paytable first keeps those beyond the jackpot count hidden.
            for (var i = 0; i < m_Content.paytables.Length; i++)
            {
                m_Content.paytables[i].gameObject.SetActive(false);
            }

            // j pairs jackpots with paytables in enumeration order; more jackpots than paytables
            // throws IndexOutOfRangeException.
            var j = 0;
            foreach (var jp in m_DataVO.Jackpots)
            {
                m_Content.paytables[j].BetAmount = jp.Bet;
                m_Content.paytables[j].gameObject.SetActive(true);
                j++;
            }
        }

        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader(null, false);

            // play sound
            AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");
            
            // move modal down
            var modalEndPos = m_Content.modalTransform.position;
            // The authored position is kept as the tween target. The modal is moved up one screen
            // height and slides back after a 0.5 s delay, e.g. y 0 goes to 10 on a 10-unit-high
            // screen, then back to 0.
            var modalStartPos = modalEndPos;
            modalEndPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
            m_Content.modalTransform.position = modalEndPos;
            // Killing any earlier tween prevents it from fighting the new slide.
            DOTween.Kill(m_Content.modalTransform);
            m_Content.modalTransform.DOMove(modalStartPos, 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(PlayInComplete);

            // animate scrim 
            m_Content.blockerSprite.color = new Color(0, 0, 0, 0);
            DOTween.Kill(m_Content.blockerSprite);
            m_Content.blockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.5f);
        }

        protected override void InitAfterPlayInComplete()
        {
            base.InitAfterPlayInComplete();

            // With 3 pages this gives 3000, and 3000 % 3 = 0; UpdatePages is not called here, so
            // the prefab's active pages stay until the first arrow press.
            currentPage = m_Content.helpScreenPages.Length * 1000;
            AddListeners();
        }

        private void HandleCloseBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav");

            RemoveListeners();
            ClearSelf();
        }

        private void HandleLeftArrowBtnOnPressed(object sender, InteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");

            this.currentPage--;
            // The reset keeps the counter non-negative, because C# % on a negative int yields a
            // negative index.
            if (currentPage < 0)
            {
                currentPage = m_Content.helpScreenPages.Length * 1000;
            }
            UpdatePages();
        }

        private void HandleRightArrowBtnOnPressed(object sender, InteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");

            this.currentPage++;
            UpdatePages();
        }

        private void UpdatePages()
        {
            foreach (GameObject go in m_Content.helpScreenPages)
            {
                go.SetActive(false);
            }

            // Zero pages would make this % throw DivideByZeroException.
            this.m_Content.helpScreenPages[this.currentPage % this.m_Content.helpScreenPages.Length].gameObject.SetActive(true);
        }


        private void AddListeners()
        {
            m_Content.closeBtn.OnPressed += HandleCloseBtnOnPressed;
            m_Content.leftArrowBtn.OnPressed += HandleLeftArrowBtnOnPressed;
            m_Content.rightArrowBtn.OnPressed += HandleRightArrowBtnOnPressed;
        }

        private void RemoveListeners()
        {
            m_Content.closeBtn.OnPressed -= HandleCloseBtnOnPressed;
            m_Content.leftArrowBtn.OnPressed -= HandleLeftArrowBtnOnPressed;
            m_Content.rightArrowBtn.OnPressed -= HandleRightArrowBtnOnPressed;
        }

        protected override void PlayOut()
        {
            AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

            // move modal down
            var modalEndPos = m_Content.modalTransform.position;
            // Slides down one screen height from wherever the modal currently is, then calls
            // PlayOutComplete.
            modalEndPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
            m_Content.modalTransform.DOKill();
            m_Content.modalTransform.DOMove(modalEndPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

            // animate scrim 
            DOTween.Kill(m_Content.blockerSprite);
            m_Content.blockerSprite.DOFade(0, 0.5f).SetEase(Ease.InQuad);
        }

        protected override void DisposeSelf()
        {
            RemoveListeners();

            // Killing both tweens stops their OnComplete callbacks from running on a disposed
            // controller.
            DOTween.Kill(m_Content.modalTransform);
            DOTween.Kill(m_Content.blockerSprite);

            base.DisposeSelf();
        }
    }
}
