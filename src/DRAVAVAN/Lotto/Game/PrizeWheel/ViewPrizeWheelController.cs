/*
 * Controls the prize-wheel screen. During preload it registers the asset library described by the
 * path data and queues a sprite atlas lookup. Once the prefab has loaded, it runs the wheel items
 * command; on completion it builds the PrizeWheelControl and starts the intro. The back, rules and
 * facts button listeners are attached after play-in, removed when a spin starts and attached again
 * when the spin ends. It also relays the transition manager's progress-bar requests to the app's
 * progress bar HUD.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.UGUI;
using Altetia.UGUI.Controls;

using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class ViewPrizeWheelController : BaseLottoUGUIController
    {
        PrizeWheelControl m_PrizeWheelControl;
        ViewPrizeWheelContent m_Content;
        ViewPrizeWheelInitData m_Data;

        LoadLottoCardSpriteAtlasLookupCommand m_SpriteLookupCommand;

        public ViewPrizeWheelController(ViewPrizeWheelInitData _initData) : base("UGUI VIEW",
            "ViewPrizeWheel_KProc.prefab",
            new string[] { "LibraryViewPrizeWheelDefaultAssets" })
        {
            m_Data = _initData;
        }

        /// <summary>
        /// Deserializes the library description from the path data's JSON. Its bundle URL is built
        /// as host + prefix + "/" + platform + "/", so prefix "wheel" and platform "Android" give
        /// "&lt;host&gt;wheel/Android/". The library is registered and added to the handle, and the
        /// sprite atlas lookup is appended to the preload sequence.
        /// </summary>
        protected override void PreloadContentHook(
            SequentialCommand _preloadContentCommand,
            LibraryHandle _libraryHandle)
        {
            var _viewAssets = new LibraryVO();
            _viewAssets.Serialization.DeserializeFromJSONString(m_Data.LottoPathData.AssetBundleData);

            AssetManager.Instance.SetLibraryAssetBundlesURL(_viewAssets.Key, AppContent.Instance.AppData.Config.ExternalBundleHostURL
                                                           + m_Data.LottoPathData.AssetBundlePrefix + "/" + AssetManager.Instance.CurrentAssetPlatform + "/");

            AssetManager.Instance.AddLibraryVO(_viewAssets);

            _libraryHandle.AddLibraries(_viewAssets);

            m_SpriteLookupCommand = new LoadLottoCardSpriteAtlasLookupCommand(_viewAssets);

            _preloadContentCommand.AppendCommand(m_SpriteLookupCommand);
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<ViewPrizeWheelContent>();

            var getPrizeWheelItemsCommand = new GetPrizeWheelItemsCommand();
            // The items command completes inside ExecuteActual without waiting, so the handler
            // must be attached before Execute.
            getPrizeWheelItemsCommand.OnComplete += HandleGetPrizeWheelItemsComplete;
            getPrizeWheelItemsCommand.Execute();

            m_Content.TransitionManager.OnRequestProgressBarShow += HandleOnRequestProgressBarShow;
            m_Content.TransitionManager.OnRequestProgressBarHide += HandleOnRequestProgressBarHide;
        }

        protected override void InitAfterPlayInComplete()
        {
            base.InitAfterPlayInComplete();
            AddListeners();
        }

        void HandleGetPrizeWheelItemsComplete(object sender, EventArgs e)
        {
            // The sender is cast back to the items command, and the handler is detached because it
            // runs once per command.
            GetPrizeWheelItemsCommand command = (GetPrizeWheelItemsCommand)sender;
            command.OnComplete -= HandleGetPrizeWheelItemsComplete;

            var _canvas = m_Content.GetComponent<Canvas>();
            // Multiplied by the canvas scale factor because PrizeWheelControl measures angles
            // against Input.mousePosition, which is in pixels.
            var _wheelCenter = m_Content.WheelContainer.anchoredPosition * _canvas.scaleFactor;

            // Get Prizes command 
            m_PrizeWheelControl = new PrizeWheelControl(m_Content.WheelContainer, m_Content.SpinBtn, new Vector3(_wheelCenter.x, _wheelCenter.y, 0), m_Content.WheelItem,
                command.WheelItems, new PrizeWheelGetPrizeCommand());

            m_PrizeWheelControl.OnSpinStart += HandleOnSpinStart;
            m_PrizeWheelControl.OnSpinEnd += HandleOnSpinEnd;

            // Subscribed before StartIntro so the intro's swipe start can trigger the wheel's
            // intro spin.
            m_Content.TransitionManager.OnSwipeStart += HandleIntroSwipeStart;
            m_Content.TransitionManager.StartIntro();
        }

        /// <summary>
        /// Navigation clicks are ignored while the wheel spins.
        /// </summary>
        void HandleOnSpinStart(object sender, EventArgs e)
        {
            RemoveListeners();
        }

        /// <summary>
        /// Restores the navigation listeners and plays the win particles once the wheel has settled
        /// on its prize.
        /// </summary>
        void HandleOnSpinEnd(object sender, EventArgs e)
        {
            AddListeners();
            m_Content.WinParticles.Play();
        }

        void HandleOnRequestProgressBarShow(object sender, EventArgs e)
        {
            AppContent.Instance.ProgressBarHUDController.ShowProgressBar(HandleProgressBarShowComplete);
        }

        /// <summary>
        /// Once the bar is shown, the transition manager is asked to hide it again.
        /// </summary>
        void HandleProgressBarShowComplete()
        {
            m_Content.TransitionManager.RequestProgressBarHide();
        }

        void HandleOnRequestProgressBarHide(object sender, EventArgs e)
        {
            AppContent.Instance.ProgressBarHUDController.HideProgressBar(null);
        }

        /// <summary>
        /// Button listeners are removed before the base disposal runs.
        /// </summary>
        protected override void DisposeSelf()
        {
            RemoveListeners();

            base.DisposeSelf();
        }

        /// <summary>
        /// Paired with RemoveListeners. Every spin removes these before it starts and adds them
        /// back when it ends, so each button keeps one subscription.
        /// </summary>
        void AddListeners()
        {
            m_Content.BackBtn.OnClick += HandleBackBtnOnClick;
            m_Content.RulesBtn.OnClick += HandleRulesBtnOnClick;
            m_Content.FactsBtn.OnClick += HandleFactsBtnOnClick;
        }

        void RemoveListeners()
        {
            m_Content.BackBtn.OnClick -= HandleBackBtnOnClick;
            m_Content.RulesBtn.OnClick -= HandleRulesBtnOnClick;
            m_Content.FactsBtn.OnClick -= HandleFactsBtnOnClick;
        }

        void HandleBackBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.ContentManager.Show<ViewMainMenuController>(new ViewMainMenuController(), false);
        }

        void HandleRulesBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            Debug.Log("RULES PRESSED");
        }

        void HandleFactsBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            Debug.Log("FACTS PRESSED");
        }

        void HandleIntroSwipeStart(object sender, EventArgs e)
        {
            m_PrizeWheelControl.IntroSpin();
        }
    }
}
