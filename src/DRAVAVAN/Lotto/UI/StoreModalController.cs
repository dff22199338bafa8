/*
 * Opens and closes the store modal for a StoreModalDataVO. A loading overlay is put at the head of
 * the preload sequence and hidden when PlayIn starts. After the prefab loads, the content
 * references are fetched; for the incentivized target, that page is shown and an open event is
 * tracked. PlayIn drops the modal in from one screen height above while a blocker fades in. The
 * close handler is attached only after play-in completes and is detached before ClearSelf.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.TK2D.UIControl;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DG.Tweening;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class StoreModalController : BaseLottoTK2DController
    {
        //////////////////////////////////////////////////
        #region Vars
        private StoreModalDataVO m_DataVO;
        private StoreModalContent m_Content;
        #endregion

        //////////////////////////////////////////////////
        #region Constructor
        public StoreModalController(StoreModalDataVO _data) : base("TK2D MODAL", "StoreModal_KProc.prefab",
            "LibraryCommonAssets", "LibraryStoreModalAssets", "LibraryMainViewAssets")
        {
            m_DataVO = _data;
        }
        #endregion

        //////////////////////////////////////////////////
        #region Preload Content Hook
        protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
        {
            // Index 0 puts the loader ahead of every step already in the preload sequence, so it
            // appears before the libraries and prefab load. ReturnContentLoadProgress is passed to
            // the loader command.
            _preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
        }
        #endregion

        //////////////////////////////////////////////////
        #region Init After Prefab Complete
        public override void InitAfterPrefabLoadComplete()
        {
            //Execute base behaviour(s)
            base.InitAfterPrefabLoadComplete();

            //Get data content
            m_Content = GetContent<StoreModalContent>();

            // Only the INCENTIVIZED page is handled here; any other TargetPage leaves the
            // container without a page shown by this controller.
            if (m_DataVO.TargetPage == StoreModalConstants.PageID.INCENTIVIZED)
            {
                m_Content.IncentivizedPage.Show(m_Content.ContentContainer);
                AppContent.Instance.TrackingManager.TrackEvent("FreeChips_Open", null, TrackingConstants.SDK_LOTTO_SET);
            }
        }
        #endregion

        //////////////////////////////////////////////////
        #region Play In
        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader(null, false);

            //Play audio
            AppContent.Instance.AudioManager.PlayUnique("LBWINMU1.wav");
            AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

            //Cache final position
            Vector3 _finalPos = m_Content.ModalTransform.position;

            //Set orginal outside of the transitioning screen
            Vector3 _originalPos = _finalPos;
            // This is a world-space offset. With a resting y of 0 and a screen extent height of
            // 10, the modal starts at y 10 and tweens back to 0, overshooting slightly under
            // OutBack.
            _originalPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
            m_Content.ModalTransform.position = _originalPos;


            //Kill any existing tweens
            m_Content.ModalTransform.DOKill();

            //Animate on
            m_Content.ModalTransform.DOMove(_finalPos, 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(PlayInComplete);
            // The blocker is made fully transparent first. Its fade to 0.85 alpha then uses the
            // same 0.5 second delay and duration as the slide, so the screen dims in step with it.
            m_Content.BlockerSprite.color = new Color(0, 0, 0, 0);
            m_Content.BlockerSprite.DOKill();
            m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.5f);
        }
        #endregion

        //////////////////////////////////////////////////
        #region Init After Play In
        protected override void InitAfterPlayInComplete()
        {
            //Execute behaviour
            base.InitAfterPlayInComplete();

            //Add listeners
            AddListeners();
        }
        #endregion

        //////////////////////////////////////////////////
        #region Add / Remove Listeners
        private void AddListeners()
        {
            // Called from InitAfterPlayInComplete, so the close button is not listened to while
            // the modal is still animating in.
            m_Content.CloseBtn.OnPressed += HandleBackBtnOnPressed;
        }

        private void RemoveListeners()
        {
            m_Content.CloseBtn.OnPressed -= HandleBackBtnOnPressed;
        }
        #endregion

        //////////////////////////////////////////////////
        #region Button Callbacks
        private void HandleBackBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav");
            // Detaching before ClearSelf stops a second press from starting another close while
            // the modal plays out. DisposeSelf detaches again, which leaves the handler list
            // unchanged.
            RemoveListeners();
            ClearSelf();
        }
        #endregion

        //////////////////////////////////////////////////
        #region Play out
        protected override void PlayOut()
        {
            //Play audio
            AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

            //Cache final position
            Vector3 _finalPos = m_Content.ModalTransform.position;

            //Set orginal outside of the transitioning screen
            _finalPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

            //Animate on
            m_Content.ModalTransform.DOKill();

            // Moves down one screen extent height from wherever the modal currently is, with no
            // delay. Only the slide reports completion; the blocker fade runs alongside without a
            // callback.
            m_Content.ModalTransform.DOMove(_finalPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);
            m_Content.BlockerSprite.DOKill();
            m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
        }
        #endregion

        //////////////////////////////////////////////////
        #region Dispose
        protected override void DisposeSelf()
        {
            //Remove listeners
            RemoveListeners();

            //Kill any tweens
            m_Content.ModalTransform.DOKill();
            // Killing both tweens before base disposal keeps a pending OnComplete from calling
            // into a disposed controller, since DOKill without completion does not run it.
            m_Content.BlockerSprite.DOKill();

            //Dispose this instance
            base.DisposeSelf();
        }
        #endregion
    }
}
