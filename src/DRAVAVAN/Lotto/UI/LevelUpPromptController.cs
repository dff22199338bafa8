/*
 * Shows a level-up prompt that drops a modal in from above, waits for OK, then drops it below and
 * awards chips. Labels are filled after the prefab loads. The OK handler is attached only once the
 * slide-in finishes, and pressing OK detaches it before clearing the prompt.
 */
using DG.Tweening;
using UnityEngine;
using Altetia.TK2D.Interaction;
using Altetia.Util;
using Altetia.AssetManagement;
using Altetia.Command;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
    public class LevelUpPromptController : BaseLottoTK2DController
    {
        private LevelUpPromptDataVO m_DataVO;
        private LevelUpPromptContent m_Content;

        public LevelUpPromptController(LevelUpPromptDataVO _data)
            : base(
                "TK2D PROMPT",
                "LevelUpPrompt_KProc.prefab",
                new string[0]
            )
        {
            m_DataVO = _data;
        }

        protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
        {
            // Inserted at index 0 so the loader shows first. PlayIn hides it.
            _preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = this.GetContent<LevelUpPromptContent>();

            // The level shown comes from current user data, not from m_DataVO, which supplies only
            // the chip amount.
            m_Content.LevelLbl.text = "Level " + AppContent.Instance.UserData.Level.ToString();
            // "N0" formats with group separators and no decimals under the current culture. For
            // example, 25000 becomes "25,000" under an English culture.
            m_Content.ChipsLbl.text = m_DataVO.ChipsToAward.ToString("N0");
        }

        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader(null, false);

            AppContent.Instance.AudioManager.Play("LBPOPMUS.wav", -1, 0, 0.0f, null);

            Vector3 objectPosition = m_Content.ModalTransform.position;

            Vector3 startPosition = objectPosition;
            // The start point is one screen height above the resting place, so the modal begins
            // out of view.
            startPosition.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

            Vector3 endPosition = objectPosition;

            //Start it off screen
            m_Content.ModalTransform.position = startPosition;

            m_Content.ModalTransform.DOKill();
            // The modal and blocker tweens both wait 0.5 s and last 0.5 s. Only the modal's
            // completion calls PlayInComplete.
            m_Content.ModalTransform.DOMove(endPosition, 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(PlayInComplete);

            m_Content.BlockerSprite.color = new UnityEngine.Color(0.0f, 0.0f, 0.0f, 0.0f);
            m_Content.BlockerSprite.DOKill();
            m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.5f);
        }

        protected override void InitAfterPlayInComplete()
        {
            base.InitAfterPlayInComplete();

            // The OK handler is attached only after play-in, so OK can't be pressed mid-animation.
            m_Content.OkBtn.OnPressed += HandleOKBtnOnPressed;
        }

        private void HandleOKBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            // The handler is detached before clearing, so a second press can't clear the prompt
            // twice.
            m_Content.OkBtn.OnPressed -= HandleOKBtnOnPressed;

            ClearSelf();
        }

        protected override void PlayOut()
        {
            Vector3 objectPosition = m_Content.ModalTransform.position;
            Vector3 position = objectPosition;

            // The modal slides one screen height below where it sits, leaving view at the bottom.
            position.y = position.y - AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

            m_Content.ModalTransform.DOKill();
            m_Content.ModalTransform.DOMove(position, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

            m_Content.BlockerSprite.DOKill();
            m_Content.BlockerSprite.DOFade(0.0f, 0.5f).SetEase(Ease.InQuad);

            // Chips are granted here as the prompt plays out, so the award is paid when the prompt
            // closes rather than when it is shown.
            AppContent.Instance.PlacementManager.CallPlacement("level_up", false);
            AppContent.Instance.UserData.ChangeChips(m_DataVO.ChipsToAward, false);
        }

        protected override void DisposeSelf()
        {
            m_Content.OkBtn.OnPressed -= HandleOKBtnOnPressed;

            // Both tweens are stopped so no pending OnComplete runs against disposed content.
            m_Content.ModalTransform.DOKill();
            m_Content.BlockerSprite.DOKill();

            base.DisposeSelf();
        }
    }
}
