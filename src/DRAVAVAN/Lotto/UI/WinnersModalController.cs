/*
 * Runs the winners modal: two tabs listing recent and big winners from a WinnersDataVO, plus an
 * optional featured winner on the big tab. After the prefab loads, it hides the tab badges, shows
 * each tab's count of entries flagged new, and saves the current time through
 * SaveWinnersDataCommand. Once play-in completes, the button handlers are attached and the recent
 * tab opens. Each tab's cells are built on its first display, which also clears that list's new
 * flags and badge. Closing detaches handlers, stops scroll inertia and calls ClearSelf.
 */
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Command;
using Altetia.AssetManagement;
using Altetia.TK2D.UIControl;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using TMPro;
using DG.Tweening;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class WinnersModalController : BaseLottoTK2DController
    {
        //////////////////////////////////////////////////
        #region Vars
        private bool m_HasConstructedRecentWinners;
        /// <summary>
        /// Set when a tab's cells are first built. Later tab switches only toggle the tab
        /// GameObjects, so cells are created at most once per controller instance.
        /// </summary>
        private bool m_HasConstructedBigWinners;

        private List<WinnerDataVO> m_recentWinnersList;
        private List<WinnerDataVO> m_bigWinnersList;
        private WinnerDataVO m_featuredWinner;
        private SaveWinnersDataCommand m_SaveWinnersDataCommand;

        /// <summary>
        /// True until the first tab display, which InitAfterPlayInComplete triggers, so that
        /// automatic display plays no whoosh. Every later tab show plays it, even a press on the
        /// tab already shown.
        /// </summary>
        private bool firstPlay;

        private WinnersModalContent m_Content;
        #endregion

        //////////////////////////////////////////////////
        #region Constructor
        public WinnersModalController(WinnersDataVO _data) : base("TK2D UPPERMODAL", "WinnersModal_KProc.prefab",
            "LibraryCommonAssets", "LibraryWinnersModalAssets", "LibraryCashIconsAssets")
        {
            //recent winners
            m_recentWinnersList = _data.recentWinners;
            // The lists and the featured winner are kept by reference, so clearing isNew later
            // also changes the WinnerDataVO objects inside the passed-in data.
            m_bigWinnersList = _data.jackpotWinners;
            m_featuredWinner = _data.featuredWinner;
        }
        #endregion

        //////////////////////////////////////////////////
        #region Preload Content Hook
        protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
        {
            // Puts the loading overlay first in the preload sequence; PlayIn hides it.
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
            m_Content = GetContent<WinnersModalContent>();
            m_Content.RecentWinnersNotificationIcon.SetActive(false);
            m_Content.BigWinnersNotificationIcon.SetActive(false);
            m_HasConstructedRecentWinners = false;
            m_HasConstructedBigWinners = false;

            firstPlay = true;

            //save timestamp to storage
            DateTime _today = DateTime.Now;
            // DateTime.Now gives local time, and its tick count is what gets saved.
            TicksVO _ticks = new TicksVO { Ticks = _today.Ticks };

            m_SaveWinnersDataCommand = new SaveWinnersDataCommand(_ticks);
            // Subscribing before Execute means the completion handler is in place even if the
            // command finishes during Execute.
            m_SaveWinnersDataCommand.OnComplete += HandleSaveWinnersDataCommandOnComplete;
            m_SaveWinnersDataCommand.Execute();

            //call to see if alert icons need to be displayed for each tab
            UpdateTabNotificationCount(m_recentWinnersList, m_Content.RecentWinnersNotificationIcon, m_Content.RecentWinnersNotificationLbl);
            // Counts are taken before either tab is built, so the badges show how many entries
            // were new when the modal opened.
            UpdateTabNotificationCount(m_bigWinnersList, m_Content.BigWinnersNotificationIcon, m_Content.BigWinnersNotificationLbl);

            m_Content.m_topScrollingMask.size = new Vector2(m_Content.m_topScrollingMask.size.x, AppContent.Instance.Camera2DTK2D.ScreenExtents.height + 5);

        }

        private void HandleSaveWinnersDataCommandOnComplete(object sender, EventArgs e)
        {
            // A failed save raises a fatal error, but the command is still disposed below either
            // way.
            if (!m_SaveWinnersDataCommand.WasSuccessful)
            {
                AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR").AddMessage("Unable to save timestamp"));
            }

            m_SaveWinnersDataCommand.Dispose();
        }

        #endregion

        //////////////////////////////////////////////////
        #region Play In
        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader(null, false);

            //Play audio
            AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

            //Cache final position
            Vector3 _finalPos = m_Content.ModalTransform.position;

            //Set orginal outside of the transitioning screen
            Vector3 _originalPos = _finalPos;
            // With a resting y of 0 and a screen extent height of 10, the modal starts at 10.
            // After a 0.5 second delay it eases back to 0 while the blocker fades to 0.85 alpha.
            _originalPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
            m_Content.ModalTransform.position = _originalPos;


            //Kill any existing tweens
            m_Content.ModalTransform.DOKill();

            //Animate on
            m_Content.ModalTransform.DOMove(_finalPos, 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(PlayInComplete);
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

            //Register button callback(s)
            m_Content.CloseBtn.OnPressed += HandleCloseBtnOnPressed;
            m_Content.RecentWinnersTabBtn.OnPressed += HandleOnRecentWinnersTabBtnPressed;
            m_Content.BigWinnersTabBtn.OnPressed += HandleOnBigWinnersTabBtnPressed;

            // The recent tab is the default view, and with firstPlay still true it opens silently.
            ShowRecentWinnersTab();
        }
        #endregion

        #region Button Callbacks
        private void HandleOnRecentWinnersTabBtnPressed(object _sender, InteractionEventArgs _args)
        {
            ShowRecentWinnersTab();
        }

        private void HandleOnBigWinnersTabBtnPressed(object _sender, InteractionEventArgs _args)
        {
            ShowBigWinnersTab();
        }
        #endregion

        //////////////////////////////////////////////////
        #region Show Tabs
        private void ShowRecentWinnersTab()
        {
            if (!firstPlay)
            {
                AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
            }
            firstPlay = false;

            //Create Recent Winners tab contents
            if (!m_HasConstructedRecentWinners)
            {
                m_HasConstructedRecentWinners = true;
                PopulateRecentWinnersTab();
                // Cleared only after PopulateRecentWinnersTab has copied each isNew into the
                // cells' new badges; clearing first would hide every badge.
                ClearTabNotification(m_recentWinnersList, m_Content.RecentWinnersNotificationIcon);
            }

            //Display message if recentWinnersList is null
            if (m_recentWinnersList == null || m_recentWinnersList.Count == 0)
            {
                // keepPlayingGO is shared with the big tab, so both branches set it on each show.
                m_Content.keepPlayingGO.SetActive(true);
            }
            else
            {
                m_Content.keepPlayingGO.SetActive(false);
            }

            //Show Recent Winners tab and hide the other
            m_Content.RecentWinnersTabGO.SetActive(true);
            m_Content.BigWinnersTabGO.SetActive(false);
        }

        private void ShowBigWinnersTab()
        {
            if (!firstPlay)
            {
                AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
            }
            firstPlay = false;

            //Create Big Winners tab contents
            if (!m_HasConstructedBigWinners)
            {
                m_HasConstructedBigWinners = true;
                PopulateBigWinnersTab();
                ClearTabNotification(m_bigWinnersList, m_Content.BigWinnersNotificationIcon);
            }

            //Display message if both bigWinnersList and featuredWinner are empty
            if (m_bigWinnersList == null || m_bigWinnersList.Count == 0)
            {
                // A featured winner with a non-null name counts as content, so the empty-state
                // message stays hidden even with no big winners.
                if (m_featuredWinner == null || m_featuredWinner.name == null)
                {
                    m_Content.keepPlayingGO.SetActive(true);
                }
                else // featured winner exists but not bigWinnersList
                {
                    m_Content.keepPlayingGO.SetActive(false);
                }
            }
            else // bigWinnersList exists
            {
                m_Content.keepPlayingGO.SetActive(false);
            }

            //Show Big Winners tab and hide the other
            m_Content.RecentWinnersTabGO.SetActive(false);
            m_Content.BigWinnersTabGO.SetActive(true);
        }

        private void PopulateRecentWinnersTab()
        {
            // With a null list nothing is created and the container bounds are left as they were.
            // An empty list still sets the bounds, to y 0.2.
            if (m_recentWinnersList == null) return;

            int _i;
            int _l = m_recentWinnersList.Count;

            RecentWinnerCell cell;
            Vector3 _cellInitPos = new Vector3(0.2f, 0.2f, -0.1f);

            for (_i = 0; _i < _l; ++_i)
            {
                cell = AssetManager.Instance.CreateUnmanagedComponent<RecentWinnerCell>("RecentWinnerCell_KProc.prefab");
                cell.transform.parent = m_Content.RecentWinnersContainer.Content;
                cell.transform.localPosition = _cellInitPos;

                // Cells stack upward 1.1 units apart, starting at y 0.2. Three winners sit at 0.2,
                // 1.3 and 2.4, leaving 3.5 as the next position.
                _cellInitPos.y += 1.1f;
                PopulateCellData(cell, m_recentWinnersList[_i]);
            }

            //final Y is cellInitPos
            Vector3 _pos = m_Content.RecentWinnersContainer.ContentMaxBounds.localPosition;
            // The next free position becomes the top of the scrollable extent, so three cells give
            // a max bound y of 3.5.
            _pos.y = _cellInitPos.y;

            m_Content.RecentWinnersContainer.ContentMaxBounds.localPosition = _pos;
            // Remeasure after moving the max bound so the content size includes the new cells,
            // then reset the scroll position.
            m_Content.RecentWinnersContainer.RemeasureContentSize();
            m_Content.RecentWinnersContainer.ResetContentPosition();
        }

        private void PopulateBigWinnersTab()
        {
            // Unlike the recent tab, a null big-winners list still reaches the featured cell and
            // the bounds update.
            Vector3 _cellInitPos = new Vector3(0.2f, 0.2f, -0.1f);

            if (m_bigWinnersList != null && m_bigWinnersList.Count > 0)
            {
                int _i;
                int _l = m_bigWinnersList.Count;

                BigWinnerCell cell;

                for (_i = 0; _i < _l; ++_i)
                {
                    cell = AssetManager.Instance.CreateUnmanagedComponent<BigWinnerCell>("BigWinnerCell_KProc.prefab");
                    cell.transform.parent = m_Content.BigWinnersContainer.Content;
                    cell.transform.localPosition = _cellInitPos;

                    _cellInitPos.y += 1.1f;
                    PopulateCellData(cell, m_bigWinnersList[_i]);
                }
            }

            if (m_featuredWinner != null && m_featuredWinner.name != null)
            {
                FeatureCell featureCell = AssetManager.Instance.CreateUnmanagedComponent<FeatureCell>("FeatureCell_KProc.prefab");
                featureCell.transform.parent = m_Content.BigWinnersContainer.Content;
                // The featured cell sits above the list cells and takes 2.4 units. With two big
                // winners at 0.2 and 1.3, it goes at 2.4 and the max bound ends at 4.8.
                featureCell.transform.localPosition = _cellInitPos;

                featureCell.LoadFeaturedWinnerImg(m_featuredWinner.imagePath);

                PopulateCellData(featureCell, m_featuredWinner);
                _cellInitPos.y += 2.4f;
            }

            //final Y is cellInitPos
            Vector3 _pos = m_Content.BigWinnersContainer.ContentMaxBounds.localPosition;
            _pos.y = _cellInitPos.y;

            m_Content.BigWinnersContainer.ContentMaxBounds.localPosition = _pos;
            m_Content.BigWinnersContainer.RemeasureContentSize();
            m_Content.BigWinnersContainer.ResetContentPosition();
        }

        /// <summary>
        /// Accepts any WinnerCell, so recent, big and featured cells all share it. The win time is
        /// formatted month/day/year, and isNew drives the cell's new badge before the tab clears
        /// the flags.
        /// </summary>
        private void PopulateCellData(WinnerCell cell, WinnerDataVO vo)
        {
            cell.Name = vo.name;
            cell.Location = vo.location;
            cell.Date = vo.timeWon.ToString("MM/dd/yyyy");
            cell.ShowNewBadge = vo.isNew;
            cell.SetPrizeAmount = vo.prizeValue;
        }

        private void UpdateTabNotificationCount(List<WinnerDataVO> l, GameObject go, TextMeshPro textMesh)
        {
            if (l == null) return;

            int totalUnread = 0;
            foreach (WinnerDataVO vo in l)
            {
                // Example: a list of five with two entries flagged new shows the icon with label
                // 2. A count of zero leaves the icon hidden from InitAfterPrefabLoadComplete.
                if (vo.isNew) totalUnread++;
            }

            if (totalUnread > 0)
            {
                go.SetActive(true);
                textMesh.text = totalUnread.ToString();
            }
        }

        private void ClearTabNotification(List<WinnerDataVO> l, GameObject go)
        {
            // A null list returns early, so its icon is not hidden here;
            // UpdateTabNotificationCount never showed it for a null list either.
            if (l == null) return;
            for (int i = 0; i < l.Count; i++)
            {
                l[i].isNew = false;
            }

            go.SetActive(false);
        }

        private void HandleCloseBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav");
            // Handlers are detached first so further presses during play-out do nothing.
            // DisposeSelf detaches them again, leaving the handler lists unchanged.
            RemoveListeners();
            m_Content.RecentWinnersContainer.DisableInertia();
            m_Content.BigWinnersContainer.DisableInertia();
            ClearSelf();
        }

        private void RemoveListeners()
        {
            //Unregister button callback(s)
            m_Content.CloseBtn.OnPressed -= HandleCloseBtnOnPressed;
            m_Content.RecentWinnersTabBtn.OnPressed -= HandleOnRecentWinnersTabBtnPressed;
            m_Content.BigWinnersTabBtn.OnPressed -= HandleOnBigWinnersTabBtnPressed;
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

            // Slides down one screen extent height from the current position with no delay; only
            // the slide reports PlayOutComplete.
            m_Content.ModalTransform.DOMove(_finalPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);
            m_Content.BlockerSprite.DOKill();
            m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
        }
        #endregion

        //////////////////////////////////////////////////
        #region Dispose
        protected override void DisposeSelf()
        {
            //Check if we still have a reference to command ... means it didnt return
            if (m_SaveWinnersDataCommand != null)
            {
                // Disposed here if the field still references the command, which covers a modal
                // torn down before the save reports back.
                m_SaveWinnersDataCommand.Dispose();
            }

            //Kill any tweens
            m_Content.ModalTransform.DOKill();
            m_Content.BlockerSprite.DOKill();

            //Remove listeners
            RemoveListeners();

            //Dispose this instance
            base.DisposeSelf();
        }
        #endregion
    }

}
