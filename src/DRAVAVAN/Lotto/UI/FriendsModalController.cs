/*
 * Drives the friends modal: it loads its prefab and asset libraries, slides in, then either asks
 * the server for gift status or shows a Facebook connect prompt. The status reply gives two lists:
 * gifts to redeem, matched against the player's Facebook read requests to build inbox cells, and
 * recipients, matched against the friends list to build send-gift cells. Each tab rebuild disposes
 * the old cells before creating new ones, and the cells' refresh events update the lists and
 * trigger another rebuild. Button handlers are removed and re-added in pairs so each ends up bound
 * once, and DisposeSelf tears down tweens, cells, listeners and login subscriptions.
 */
using System.Collections.Generic;
using DG.Tweening;
using Altetia.AssetManagement;
using Altetia.Net;
using Altetia.TK2D.Interaction;
using Altetia.TK2D.UIControl;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Facebook;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class FriendsModalController : BaseLottoTK2DController
    {
        /// <summary>
        /// Friends from the status reply; a GiftUsed flag is set locally once a gift is sent. Null
        /// until the first reply, so the friends tab shows an empty list before then.
        /// </summary>
        private List<GiftStatusVO> recipients;
        /// <summary>
        /// Gifts from the status reply, used only to pick which read requests belong in the inbox.
        /// </summary>
        private List<GiftStatusVO> giftsToRedeem;
        /// <summary>
        /// Source of the inbox cells: reset to an empty list in UpdateFacebookStatus, filled when
        /// the reply arrives, and shrunk as accepted gifts report back.
        /// </summary>
        private List<FacebookReadRequestVO> readRequests;
        /// <summary>
        /// Null whenever no inbox has been built; replaced as a whole on each rebuild.
        /// </summary>
        private List<FriendsInboxGiftCell> inboxGiftCells;
        private List<FriendsSendGiftCell> sendGiftCells;

        /// <summary>
        /// Number of accepted gifts still waiting for a refresh event; the inbox is rebuilt when it
        /// falls back to 0.
        /// </summary>
        private int acceptCount;
        /// <summary>
        /// State of the check-all toggle, reset to false whenever the inbox is rebuilt.
        /// </summary>
        private bool checkAll;
        /// <summary>
        /// When true, the next tab show plays no switch sound; set at init and before rebuilds
        /// caused by a server reply.
        /// </summary>
        private bool firstPlay;

        private FriendsModalContent m_Content;
        
        /// <summary>
        /// Passes the base class fixed strings: a name, the prefab file and the names of four asset
        /// libraries to preload.
        /// </summary>
        public FriendsModalController() : base("TK2D UPPERMODAL", "FriendsModal_KProc.prefab", new string[]
            {"LibraryCommonAssets",
            "LibraryWinnersModalAssets",
            "LibraryCashIconsAssets",
            "LibraryFriendsModalAssets"}) {}

        protected override void PreloadContentHook(Altetia.Command.SequentialCommand _preloadContentCommand,
                                                             Altetia.AssetManagement.LibraryHandle _libraryHandle)
        {
            // Inserted at index 0 so the loader appears before any other preload step runs, with
            // progress reported through ReturnContentLoadProgress.
            _preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<FriendsModalContent>();

            // The first tab shown stays silent, since PlayIn already plays its own sound.
            firstPlay = true;

            if (AppContent.Instance.UserData.IsFacebookConnected)
            {
                // Connected players get the gift status request right away; otherwise the action
                // buttons are hidden and the connect prompt is shown.
                UpdateFacebookStatus();
            }
            else
            {
                m_Content.checkAllBtn.gameObject.SetActive(false);
                m_Content.acceptBtn.gameObject.SetActive(false);
                m_Content.fbConnectGO.SetActive(true);
                // Removing before adding keeps the handler bound once, even if this path runs
                // again.
                m_Content.connectToFacebookBtn.OnPressed -= HandleOnConnectToFacebookBtnPressed;
                m_Content.connectToFacebookBtn.OnPressed += HandleOnConnectToFacebookBtnPressed;
            }
            // Keeps the mask's width and sets its height to the screen height plus 5; for example,
            // a screen height of 10 gives 15.
            m_Content.m_topScrollingMask.size = new Vector2(m_Content.m_topScrollingMask.size.x, (AppContent.Instance.Camera2DTK2D.ScreenExtents.height + 5));
        }

        /// <summary>
        /// Unbinds every modal handler while the login flow runs so other presses do nothing. It
        /// subscribes to both outcomes before starting the flow so that neither result is missed.
        /// </summary>
        void HandleOnConnectToFacebookBtnPressed(object _sender, InteractionEventArgs _args)
        {
            RemoveListeners();

            LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleOnFacebookLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleOnFacebookLoginFlowFailure;

            LottoBlastUserLoginUtil.AfterLoginConnectToFacebook();
        }

        private void HandleOnFacebookLoginFlowFailure(object sender, System.EventArgs e)
        {
            // Both login events are dropped so a later attempt does not call these handlers twice.
            // The modal buttons and the connect button are then rebound, and the connect prompt
            // stays visible.
            LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnFacebookLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnFacebookLoginFlowFailure;

            RemoveListeners();
            AddListeners();

            m_Content.connectToFacebookBtn.OnPressed -= HandleOnConnectToFacebookBtnPressed;
            m_Content.connectToFacebookBtn.OnPressed += HandleOnConnectToFacebookBtnPressed;
        }

        private void HandleOnFacebookLoginFlowSuccess(object sender, System.EventArgs e)
        {
            // Unsubscribes from both outcomes, since one login attempt needs only one result.
            LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnFacebookLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnFacebookLoginFlowFailure;

            // Asks for the gift status; the inbox shown now is built again from readRequests when
            // the reply arrives.
            UpdateFacebookStatus();

            RemoveListeners();
            AddListeners();
            // At this point readRequests is the empty list that UpdateFacebookStatus just created,
            // so this first inbox shows the empty-list label.
            ShowInboxTab();
        }

        /// <summary>
        /// Shows the inbox action buttons, hides the connect prompt, resets acceptCount and
        /// readRequests, gathers every friend ID, and sends the gift status request.
        /// </summary>
        private void UpdateFacebookStatus()
        {
            m_Content.checkAllBtn.gameObject.SetActive(true);
            m_Content.acceptBtn.gameObject.SetActive(true);
            m_Content.fbConnectGO.SetActive(false);

            acceptCount = 0;
            readRequests = new List<FacebookReadRequestVO>();

            int friendCount = 0;
            if(FacebookManager.Instance.PlayerUser.FacebookFriends.Friends != null)
            {
                friendCount = FacebookManager.Instance.PlayerUser.FacebookFriends.Friends.Count;
            }
            // Stays an empty array when the friends list is null, so the request is still sent,
            // just with no IDs.
            string[] ids = new string[friendCount];
            for(int i = 0; i < friendCount; i++)
            {
                ids[i] = FacebookManager.Instance.PlayerUser.FacebookFriends.Friends[i].ID;
            }

            // The request is sent from the loader callback; the success and failure handlers both
            // hide the loader.
            AppContent.Instance.GenericLoader.ShowLoader("LOADING", delegate()
            {
                FacebookCheckGiftStatusDataService serviceCall = new FacebookCheckGiftStatusDataService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, ids);
                serviceCall.Call(HandleCheckGiftStatusServiceSuccess, HandleCheckGiftStatusServiceFailure);
            });
        }

        /// <summary>
        /// Stores both reply lists and keeps, for each gift, the first read request whose RequestID
        /// part before the first '_' equals the gift ID. For example, a request "123_456" matches
        /// gift "123". Afterwards it updates the badge and rebuilds whichever tab is currently
        /// shown.
        /// </summary>
        private void HandleCheckGiftStatusServiceSuccess(object sender, RESTServiceEventArgs e)
        {
            AppContent.Instance.GenericLoader.HideLoader();

            FacebookCheckGiftStatusDataService dataService = e.CastService<FacebookCheckGiftStatusDataService>();
            recipients = dataService.Recipients;
            giftsToRedeem = dataService.Gifts;

            if(giftsToRedeem != null)
            {
                foreach(GiftStatusVO gift in giftsToRedeem)
                {
                    foreach(FacebookReadRequestVO readRequestVO in FacebookManager.Instance.PlayerUser.ReadRequests.ReadRequests)
                    {
                        if(gift.ID == readRequestVO.RequestID.Split('_')[0])
                        {
                            readRequests.Add(readRequestVO);
                            // Stops at the first match, so each gift adds at most one request.
                            break;
                        }
                    }
                }
            }

            // With no matches, the badge and action buttons are hidden; otherwise the badge shows
            // the count, for example 3.
            if(readRequests.Count == 0)
            {
                m_Content.giftNotificationBadgeGO.SetActive(false);
                m_Content.checkAllBtn.gameObject.SetActive(false);
                m_Content.acceptBtn.gameObject.SetActive(false);
            }
            else
            {
                m_Content.giftNotificationLabel.text = readRequests.Count.ToString();
            }

            // Only a tab that has already been built and is visible is rebuilt right away;
            // otherwise the next ShowInboxTab or ShowFriendsTab call picks up the new data.
            // Setting firstPlay keeps that rebuild silent.
            if(inboxGiftCells != null && m_Content.indexTabGO.activeSelf)
            {
                firstPlay = true;
                ShowInboxTab();
            }
            else if(sendGiftCells != null && m_Content.friendsTabGO.activeSelf)
            {
                firstPlay = true;
                ShowFriendsTab();
            }
        }

        private void HandleCheckGiftStatusServiceFailure(object sender, RESTServiceEventArgs e)
        {
            AppContent.Instance.GenericLoader.HideLoader();
            // Hides the loader and reports a fatal error that carries the service's debug log and
            // called URL.
            AppContent.Instance.ShowFatalError(
                GenericErrorDataVO.Create().AddHeader("ERROR").AddMessage("Unable to sync with server."), e.Service.DebugLog,
                e.Service.CalledURL, "HandleCheckGiftStatusServiceFailure", true, false);
        }
        
        /// <summary>
        /// Moves the modal up by one screen height, then tweens it back to where it started. The
        /// move lasts 0.5 s with OutBack easing after a 0.5 s delay, and ends in PlayInComplete.
        /// The blocker fades from clear black to 0.85 alpha over the same timing.
        /// </summary>
        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader();
            AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");
            
            /// Position the graphics above the top of the screen
            Vector3 modalTransformPosition = m_Content.modalTransform.position;
            // The target is captured before the offset is applied; for example, with y at 0 and a
            // screen height of 10, the modal starts at 10 and ends at 0.
            Vector3 targetTransformPosition = modalTransformPosition;
            modalTransformPosition.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
            m_Content.modalTransform.position = modalTransformPosition;
            
            /// Tween the graphics in
            m_Content.modalTransform.DOKill ();
            m_Content.modalTransform.DOMove (targetTransformPosition, 0.50f, false).SetEase (Ease.OutBack).SetDelay (0.50f).OnComplete (PlayInComplete);
            
            /// Fade the black blocker in
            m_Content.blockerSprite.color = new Color (0.00f, 0.00f, 0.00f, 0.00f);
            m_Content.blockerSprite.DOKill ();
			m_Content.blockerSprite.DOFade (0.85f, 0.50f).SetEase (Ease.OutQuad).SetDelay (0.50f);
        }

        /// <summary>
        /// Binds the close and tab buttons. When connected, RemoveListeners drops those three again
        /// and AddListeners rebinds them together with check-all and accept, so each is bound once
        /// before the inbox is shown. Otherwise only those three stay bound and the connect prompt
        /// is shown.
        /// </summary>
        protected override void InitAfterPlayInComplete()
        {
            m_Content.closeBtn.OnPressed += HandleCloseBtnOnPressed;
            m_Content.inboxTabBtn.OnPressed += HandleOnFriendsTabBtnPressed;
            m_Content.friendsTabBtn.OnPressed += HandleOnInboxTabBtnPressed;

            if (AppContent.Instance.UserData.IsFacebookConnected)
            {
                RemoveListeners();
                AddListeners();
                ShowInboxTab();
            }
            else
            {
                m_Content.fbConnectGO.SetActive(true);
                m_Content.connectToFacebookBtn.OnPressed -= HandleOnConnectToFacebookBtnPressed;
                m_Content.connectToFacebookBtn.OnPressed += HandleOnConnectToFacebookBtnPressed;
            }
        }
        
        /// <summary>
        /// Unbinds everything, stops scroll inertia in both containers, and hands closing to
        /// ClearSelf.
        /// </summary>
        void HandleCloseBtnOnPressed (object _sender, InteractionEventArgs _args)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav");

            RemoveListeners();
            m_Content.inboxContainer.DisableInertia();
            m_Content.friendsContrainer.DisableInertia();
            ClearSelf ();
        }

        private void HandleOnInboxTabBtnPressed(object _sender, InteractionEventArgs _args)
        {
            ShowInboxTab();
        }

        private void HandleOnFriendsTabBtnPressed(object _sender, InteractionEventArgs _args)
        {
            ShowFriendsTab();
        }

        /// <summary>
        /// Calls AcceptGift on each selected cell and counts the calls into acceptCount, which
        /// HandleRefreshInboxCells counts back down. The loader appears only if something was
        /// accepted; with nothing selected the count stays 0 and nothing is rebuilt.
        /// </summary>
        private void HandleOnAcceptBtnPressed(object sender, InteractionEventArgs e)
        {
            acceptCount = 0;
            foreach(FriendsInboxGiftCell giftCell in inboxGiftCells)
            {
                if(giftCell.CheckBoxBtn.IsSelected)
                {
                    AppContent.Instance.TrackingManager.TrackEvent("Inbox_AcceptGift", null, TrackingConstants.SDK_LOTTO_SET);
                    giftCell.AcceptGift();
                    acceptCount++;
                }
            }

            if (acceptCount > 0)
                AppContent.Instance.GenericLoader.ShowLoader("LOADING", null);
            
            AppContent.Instance.AudioManager.PlayUnique("LBBTN2.wav");
            AppContent.Instance.AudioManager.PlayUnique ("LBBUY2.wav");
        }

        private void HandleOnCheckAllBtnPressed(object sender, InteractionEventArgs e)
        {
            // Flips the state and applies it to every cell, so the first press selects all cells
            // and the next one clears them.
            checkAll = !checkAll;
            foreach(FriendsInboxGiftCell giftCell in inboxGiftCells)
            {
                giftCell.CheckBoxBtn.IsSelected = checkAll;
            }
            
            AppContent.Instance.AudioManager.PlayUnique("LBBTN2.wav");

            if (checkAll)
                AppContent.Instance.AudioManager.PlayUnique("LBROWOFF.wav");
            else
                AppContent.Instance.AudioManager.PlayUnique("LBROWON.wav");
        }

        /// <summary>
        /// Activates the inbox tab and plays the switch sound unless firstPlay is set. When
        /// connected, it disposes the old cells and builds one cell per read request, then sizes
        /// the scroll container. When not connected, it shows the connect prompt.
        /// </summary>
        private void ShowInboxTab()
        {
            m_Content.indexTabGO.SetActive(true);
            m_Content.friendsTabGO.SetActive(false);

            if (firstPlay == false)
                AppContent.Instance.AudioManager.PlayUnique ("LBWOOSH1.wav");

            // Cleared here so later tab switches play the sound.
            firstPlay = false;

            if(AppContent.Instance.UserData.IsFacebookConnected)
            {
                RemoveInboxCells();
                m_Content.checkAllBtn.gameObject.SetActive(true);
                m_Content.acceptBtn.gameObject.SetActive(true);
                m_Content.emptyListLbl.gameObject.SetActive(false);
                            
                inboxGiftCells = new List<FriendsInboxGiftCell>();
                // Resets the toggle so the next check-all press selects all of the new cells.
                checkAll = false;
                FriendsInboxGiftCell newCell;
                // Cells stack upward 1.1 units apart starting at y 0.2; for example, three
                // requests sit at 0.2, 1.3 and 2.4, leaving newCellPosition.y at 3.5.
                Vector3 newCellPosition = new Vector3(0.2f, 0.2f, 0f);

                foreach(FacebookReadRequestVO data in readRequests)
                {
                    newCell = AssetManager.Instance.CreateUnmanagedComponent<FriendsInboxGiftCell>("FriendsInboxGiftCell_KProc.prefab");
                    // Parented under the container's Content so they move with scrolling.
                    newCell.transform.parent = (m_Content.inboxContainer.Content);
                    newCell.transform.localPosition = newCellPosition;
                    newCellPosition.y += 1.1f;
                    newCell.FacebookReadRequestData = data;
                    newCell.AddListeners();
                    newCell.OnRefreshInboxCells += HandleRefreshInboxCells;
                    inboxGiftCells.Add(newCell);
                }

                // An empty list hides the badge and action buttons and shows the empty label;
                // otherwise the badge shows the number of cells.
                if(inboxGiftCells.Count == 0)
                {
                    m_Content.giftNotificationBadgeGO.gameObject.SetActive(false);
                    m_Content.checkAllBtn.gameObject.SetActive(false);
                    m_Content.acceptBtn.gameObject.SetActive(false);
                    m_Content.emptyListLbl.text = "No new gifts!";
                    m_Content.emptyListLbl.gameObject.SetActive(true);
                }
                else
                {
                    m_Content.giftNotificationBadgeGO.gameObject.SetActive(true);
                    m_Content.giftNotificationLabel.text = inboxGiftCells.Count.ToString();
                }
                
                // Moves the max-bounds marker's y to the next free slot, one step past the last
                // cell (0.2 when there are no cells), before the container remeasures and resets
                // its scroll position.
                Vector3 newMinBounds = m_Content.inboxContainer.ContentMaxBounds.localPosition;
                newMinBounds.y = newCellPosition.y;
                m_Content.inboxContainer.ContentMaxBounds.localPosition = newMinBounds;
                m_Content.inboxContainer.RemeasureContentSize();
                m_Content.inboxContainer.ResetContentPosition();
            }
            else
            {
                m_Content.checkAllBtn.gameObject.SetActive(false);
                m_Content.acceptBtn.gameObject.SetActive(false);
                m_Content.fbConnectGO.SetActive(true);
                m_Content.connectToFacebookBtn.OnPressed -= HandleOnConnectToFacebookBtnPressed;
                m_Content.connectToFacebookBtn.OnPressed += HandleOnConnectToFacebookBtnPressed;
            }
        }

        /// <summary>
        /// Unsubscribes, disposes and drops each cell, then sets the list to null; does nothing
        /// when the list is already null.
        /// </summary>
        private void RemoveInboxCells()
        {
            if(inboxGiftCells != null)
            {
                int cellCount = inboxGiftCells.Count;
                for (int i = 0; i < cellCount; ++i)
                {
                    inboxGiftCells[i].OnRefreshInboxCells -= HandleRefreshInboxCells;
                    inboxGiftCells[i].Dispose();
                    inboxGiftCells[i] = null;
                }
                inboxGiftCells = null;
            }
        }

        /// <summary>
        /// Same teardown as RemoveInboxCells, for the send-gift cells.
        /// </summary>
        private void RemoveSendGiftCells()
        {
            if(sendGiftCells != null)
            {
                int cellCount = sendGiftCells.Count;
                for (int i = 0; i < cellCount; ++i)
                {
                    sendGiftCells[i].OnRefreshGiftCells -= HandleRefreshSendGiftCells;
                    sendGiftCells[i].Dispose();
                    sendGiftCells[i] = null;
                }
                sendGiftCells = null;
            }
        }

        /// <summary>
        /// Called when a cell finishes accepting its gift. It removes the matching read request and
        /// counts acceptCount down. For example, with two gifts accepted, the first report leaves 1
        /// and the second leaves 0, which rebuilds the inbox from the remaining requests and hides
        /// the loader. A request that is not found leaves the count unchanged.
        /// </summary>
        private void HandleRefreshInboxCells(object _sender, System.EventArgs _e)
        {
            FriendsInboxGiftCell cell = (FriendsInboxGiftCell)_sender;
            foreach(FacebookReadRequestVO data in readRequests)
            {
                if(data.RequestID == cell.FacebookReadRequestData.RequestID)
                {
                    readRequests.Remove(data);
                    acceptCount--;
                    // The break is required: a foreach over readRequests would throw on its next
                    // step after the list is modified.
                    break;
                }
            }

            if(acceptCount == 0)
            {
                ShowInboxTab();
                AppContent.Instance.GenericLoader.HideLoader();
            }

        }
        
        /// <summary>
        /// Shows the friends tab with the inbox action buttons hidden. When connected, it rebuilds
        /// one cell for each friend who has an unused recipient entry, in friends-list order,
        /// stacked like the inbox cells.
        /// </summary>
        private void ShowFriendsTab()
        {
            if (firstPlay == false)
                AppContent.Instance.AudioManager.Play ("LBWOOSH1.wav");

            firstPlay = false;
            m_Content.indexTabGO.SetActive(false);
            m_Content.friendsTabGO.SetActive(true);
            m_Content.checkAllBtn.gameObject.SetActive(false);
            m_Content.acceptBtn.gameObject.SetActive(false);

            if(AppContent.Instance.UserData.IsFacebookConnected)
            {    
                RemoveSendGiftCells();
                sendGiftCells = new List<FriendsSendGiftCell>();
                FriendsSendGiftCell newCell;
                Vector3 newCellPosition = new Vector3(0.2f, 0.2f, 0f);
                
                m_Content.emptyListLbl.gameObject.SetActive(false);
                // Both lists are required; if either is missing, no cells are built and the empty
                // label appears.
                if(FacebookManager.Instance.PlayerUser.FacebookFriends.Friends != null && recipients != null)
                {
                    foreach(FacebookUserVO data in FacebookManager.Instance.PlayerUser.FacebookFriends.Friends)
                    {
                        foreach(GiftStatusVO recipient in recipients)
                        {
                            // A null recipients list, meaning no status reply yet, skips this loop.
                            if(recipient.ID.CompareTo(data.ID) == 0 && !recipient.GiftUsed)
                            {
                                newCell = AssetManager.Instance.CreateUnmanagedComponent<FriendsSendGiftCell>("FriendsSendGiftCell_KProc.prefab");
                                newCell.transform.parent = (m_Content.friendsContrainer.Content);
                                newCell.transform.localPosition = newCellPosition; 
                                newCellPosition.y += 1.1f;
                                newCell.FacebookUserData = data;

                                newCell.AddListeners();
                                newCell.OnRefreshGiftCells += HandleRefreshSendGiftCells;
                                sendGiftCells.Add(newCell);
                            }
                        }
                    }
                }
                if(sendGiftCells.Count == 0)
                {
                    m_Content.emptyListLbl.text = "No friends left today!";
                    m_Content.emptyListLbl.gameObject.SetActive(true);
                }
                // Same bounds step as in the inbox: the marker's y moves to one slot past the last
                // cell.
                Vector3 newMinBounds = m_Content.friendsContrainer.ContentMaxBounds.localPosition;
                newMinBounds.y = newCellPosition.y;
                m_Content.friendsContrainer.ContentMaxBounds.localPosition = newMinBounds;
                m_Content.friendsContrainer.RemeasureContentSize();
                m_Content.friendsContrainer.ResetContentPosition();
            }
            else
            {
                m_Content.fbConnectGO.SetActive(true);
                m_Content.connectToFacebookBtn.OnPressed -= HandleOnConnectToFacebookBtnPressed;
                m_Content.connectToFacebookBtn.OnPressed += HandleOnConnectToFacebookBtnPressed;
            }
        }

        /// <summary>
        /// Marks the first recipient with the cell's friend ID as used, then rebuilds the tab,
        /// which drops that friend's cell.
        /// </summary>
        private void HandleRefreshSendGiftCells(object _sender, System.EventArgs _e)
        {
            FriendsSendGiftCell cell = (FriendsSendGiftCell)_sender;
            foreach(GiftStatusVO recipient in recipients)
            {
                if(recipient.ID == cell.FacebookUserData.ID)
                {
                    recipient.GiftUsed = true;
                    break;
                }
            }

            ShowFriendsTab();
        }
        
        /// <summary>
        /// Binds the five modal buttons but neither the connect button nor the cell events, which
        /// are bound when each cell is created. Calling it twice binds the handlers twice, so
        /// callers run RemoveListeners first.
        /// </summary>
        private void AddListeners()
        {
            m_Content.closeBtn.OnPressed += HandleCloseBtnOnPressed;
            m_Content.inboxTabBtn.OnPressed += HandleOnFriendsTabBtnPressed;
            m_Content.friendsTabBtn.OnPressed += HandleOnInboxTabBtnPressed;

            m_Content.checkAllBtn.OnPressed += HandleOnCheckAllBtnPressed;
            m_Content.acceptBtn.OnPressed += HandleOnAcceptBtnPressed;
        }

        /// <summary>
        /// Unbinds everything AddListeners binds, plus the connect button and every live cell's
        /// refresh event; the cells themselves are not disposed.
        /// </summary>
        private void RemoveListeners()
        {
            m_Content.closeBtn.OnPressed -= HandleCloseBtnOnPressed;
            m_Content.inboxTabBtn.OnPressed -= HandleOnFriendsTabBtnPressed;
            m_Content.friendsTabBtn.OnPressed -= HandleOnInboxTabBtnPressed;

            m_Content.checkAllBtn.OnPressed -= HandleOnCheckAllBtnPressed;
            m_Content.acceptBtn.OnPressed -= HandleOnAcceptBtnPressed;

            m_Content.connectToFacebookBtn.OnPressed -= HandleOnConnectToFacebookBtnPressed;

            if (inboxGiftCells != null)
            {
                foreach (var giftCell in inboxGiftCells)
                {
                    giftCell.OnRefreshInboxCells -= HandleRefreshInboxCells;
                }
            }

            if (sendGiftCells != null)
            {
                foreach (var giftCell in sendGiftCells)
                {
                    giftCell.OnRefreshGiftCells -= HandleRefreshSendGiftCells;
                }
            }
        }
        
        /// <summary>
        /// Disables both scroll containers, then moves the modal down one screen height over 0.5 s
        /// with InBack easing, with no delay, ending in PlayOutComplete. The blocker fades to 0
        /// alpha at the same time.
        /// </summary>
        protected override void PlayOut()
        {
            AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

            m_Content.inboxContainer.enabled = false;
            m_Content.friendsContrainer.enabled = false;

            /// Position the graphics below the bottom of the screen
            Vector3 modalTransformPosition = m_Content.modalTransform.position;
            modalTransformPosition.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
            
            /// Tween the graphics out
            m_Content.modalTransform.DOKill ();
            m_Content.modalTransform.DOMove (modalTransformPosition, 0.50f, false).SetEase (Ease.InBack).OnComplete (PlayOutComplete);
            
            /// Fade the black blocker out
            m_Content.blockerSprite.DOKill ();
			m_Content.blockerSprite.DOFade (0.00f, 0.50f).SetEase (Ease.InQuad);
        }

        /// <summary>
        /// Drops the login subscriptions in case the modal closes mid-login. It kills both tweens
        /// so their callbacks do not run against disposed content, disposes the cells and unbinds
        /// the buttons, calling the base class last.
        /// </summary>
        protected override void DisposeSelf()
        {
            LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnFacebookLoginFlowSuccess;
            LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnFacebookLoginFlowFailure;

            m_Content.modalTransform.DOKill();
            m_Content.blockerSprite.DOKill();

            RemoveInboxCells();
            RemoveSendGiftCells();
            RemoveListeners();

            base.DisposeSelf();
        }
    }
}
