/*
 * Sends a chip gift to the Facebook friend shown in this cell. Pressing send finds gift "1" in the
 * gift list, shows the blocker and opens a Facebook gift request. The request result either ends
 * the flow (on an error or a cancel) or shows the loader and calls the send-gift service with the
 * request's result ID. On success the cell hides itself and raises OnRefreshGiftCells. On failure
 * a fatal error is shown. giftSelectedID carries the chosen gift from the press to the service
 * call.
 */
using System;
using Altetia.TK2D.Interaction;
using TMPro;
using UnityEngine;
using Altetia.Net;
using Facebook.Unity;
using DRAVAVAN.Lotto.Facebook;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// FriendsSendGiftCell for send gifts to facebook friends
    /// </summary>
    public class FriendsSendGiftCell : FriendsCell
    {
        [HeaderAttribute("TextMeshPros")]
        [SerializeField] TextMeshPro playerLevel;

        // Buttons
        [HeaderAttribute("Buttons")]
        [SerializeField] BaseLottoBlastButton sendGiftBtn;
        [SerializeField] BaseLottoBlastButton inviteBtn;

        // Refresh cells event
        public event System.EventHandler<System.EventArgs> OnRefreshGiftCells;
        public BaseLottoBlastButton SendGiftBtn
        {
            get { return sendGiftBtn; }
        }

        public BaseLottoBlastButton InviteBtn
        {
            get { return inviteBtn; }
        }

        /// <summary>
        /// Set on press, read inside the loader callback when the service is built, and set back to
        /// 0 after either service result.
        /// </summary>
        int giftSelectedID; // Gift ID

        /// <summary>
        /// On send button pressed
        /// </summary>
        private void HandleOnSendGiftBtnPressed(object sender, InteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.PlayUnique("LBBTN2.wav");

            // If the list is null or holds no gift with ID "1", only the sound plays: no blocker
            // and no request.
            if (AppContent.Instance.AppData.GamePlayBlastMode.FacebookGiftDataVOs != null)
            {
                foreach (GiftDataVO vo in AppContent.Instance.AppData.GamePlayBlastMode.FacebookGiftDataVOs)
                {
                    if (vo.ID.Equals("1")) // Chip is hardcoded as default
                    {
                        giftSelectedID = int.Parse(vo.ID);
                        // Every later path hides this blocker again: a request error, a cancel,
                        // service success and service failure.
                        AppContent.Instance.GenericBlocker.ShowBlocker();
                        // The request goes to this cell's single friend and uses the gift's
                        // OpenGraphID. Its result comes back to HandleAppGiftRequestComplete.
                        FacebookManager.Instance.GiftFriend("Send", "I sent you some chips for the chance to win! Please send some back!", vo.OpenGraphID, new string[] { m_facebookUserData.ID }, null, HandleAppGiftRequestComplete);
                        // Stops at the first matching gift, so duplicates are ignored.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// On request gift
        /// </summary>
        void HandleAppGiftRequestComplete(IAppRequestResult _result)
        {
            Debug.Log("GIFT REQUEST RESULT " + _result.RawResult + " Error: " + _result.Error);

            if (_result.Error != null) {
                Debug.Log("FB ERROR: " + _result.Error);
                AppContent.Instance.GenericBlocker.HideBlocker();
            } else {

                FacebookGiftResultVO vo = new FacebookGiftResultVO();
                // Parses the raw JSON result so that Cancelled, ResultID and FriendId can be read.
                vo.Serialization.DeserializeFromJSONString(_result.RawResult);

                if (vo.Cancelled) {
                    AppContent.Instance.GenericBlocker.HideBlocker();
                } else {
                    Debug.Log("Result id: " + vo.ResultID + " to id: " + vo.FriendId);
                    // The service is built and called inside the delegate given to ShowLoader, so
                    // it runs only when the loader invokes that delegate.
                    AppContent.Instance.GenericLoader.ShowLoader("LOADING", delegate () {

                        // Call send gift service
                        FacebookSendGiftDataService service = new FacebookSendGiftDataService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, giftSelectedID, vo.ResultID, m_facebookUserData.ID);
                        // HandleSendGiftServiceSuccess and HandleSendGiftServiceFailure each hide
                        // the loader and the blocker.
                        service.Call(HandleSendGiftServiceSuccess, HandleSendGiftServiceFailure, null, true);
                    });
                }
            }
        }

        /// <summary>
        /// On service success
        /// </summary>
        void HandleSendGiftServiceSuccess(object sender, RESTServiceEventArgs e)
        {
            AppContent.Instance.GenericLoader.HideLoader(null, false);
            Debug.Log("Success");

            AppContent.Instance.TrackingManager.TrackEvent("Inbox_SendGift", null, TrackingConstants.SDK_LOTTO_SET);

            AppContent.Instance.AudioManager.Play("LBPOPCHIME.wav");

            giftSelectedID = 0;

            AppContent.Instance.GenericBlocker.HideBlocker();

            // The cell deactivates itself first, and listeners are then told to refresh the cell
            // list.
            this.transform.gameObject.SetActive(false);

           // Dispatch event to refresh cells
            OnRefreshGiftCells.Dispatch(this, EventArgs.Empty);
        }

        /// <summary>
        /// On service failed
        /// </summary>
        void HandleSendGiftServiceFailure(object sendr, RESTServiceEventArgs e)
        {
            AppContent.Instance.GenericLoader.HideLoader(null, false);
            giftSelectedID = 0;

            // The error carries the service's debug log and called URL. The blocker is hidden
            // after it.
            AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR", false).AddMessage("Unable to sync with server.", false), e.Service.DebugLog, e.Service.CalledURL, "HandleSendGiftServiceFailure", true, false);
            AppContent.Instance.GenericBlocker.HideBlocker();
        }

        /// <summary>
        /// Subscribes the send button. It must stay paired with RemoveListeners so the handler is
        /// not attached twice.
        /// </summary>
        public override void AddListeners()
        {
            base.AddListeners();

            sendGiftBtn.OnPressed += HandleOnSendGiftBtnPressed;
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            sendGiftBtn.OnPressed -= HandleOnSendGiftBtnPressed;
        }
    }
}
