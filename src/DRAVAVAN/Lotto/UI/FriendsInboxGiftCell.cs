/*
 * Inbox row for one Facebook gift request. Assigning FacebookReadRequestData makes a friend record
 * from the sender for the base cell and looks up the gift's CMSID in the Blast-mode gift list to
 * show its quantity. AcceptGift calls the redeem service. On success the request is deleted on
 * Facebook, and that callback then hides the cell, credits chips for CMSID 1, drops the request
 * from the player's list, lowers the gift total and raises OnRefreshInboxCells. On failure an
 * error shows, the cell hides and the same event is raised.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Facebook;
using DRAVAVAN.Lotto.Net;
using Altetia.Net;
using DRAVAVAN.Lotto.Data;
using TMPro;
using Facebook.Unity;

namespace DRAVAVAN.Lotto.UI
{
    public class FriendsInboxGiftCell : FriendsCell
    {
        #region Events
        /// <summary>
        /// Raised after redeeming either succeeds or fails, with this cell as sender and null args.
        /// </summary>
        public event System.EventHandler<System.EventArgs> OnRefreshInboxCells;
        #endregion Events
        
        #region Inspector Properties
        [SerializeField, Header("TextMeshPros")]
        private TextMeshPro chipAmountTxt, boostAmountTxt;
        
        [SerializeField, Header("GameObjects")]
        private GameObject chipGO, boostGO;
        
        [SerializeField, Header("Buttons")]
        private BaseLottoBlastButton checkBoxBtn;
        
        [Header("Misc")]
        [SerializeField]
        private tk2dSprite boostIconSprite;
        [SerializeField]
        private tk2dSprite boostSprite;
        #endregion Inspector Properties
        
        #region Public Properties Getters/Setters
        public BaseLottoBlastButton CheckBoxBtn
        {
            get
            {
                return checkBoxBtn;
            }
        }
        #endregion Public Properties Getters/Setters
        
        #region Public Properties
        public FacebookReadRequestVO FacebookReadRequestData
        {
            get 
            {
                return readRequest; 
            }
            set 
            {
                readRequest = value;
                UpdateCellData();
            }
        }
        #endregion Public Properties

        #region Private Properties
        protected FacebookReadRequestVO readRequest;
        #endregion Private Properties

        #region Private Properties
        /// <summary>
        /// Holds the quantity found in UpdateCellData. It stays 0 when no gift entry matches, so
        /// redeeming then credits 0 chips.
        /// </summary>
        int m_Quantity = 0;
        #endregion Private Properties

        #region Private Methods
        
        private void UpdateCellData()
        {
            // Returns early and leaves the labels as they were when not connected or when the
            // request has no object.
            if (!AppContent.Instance.UserData.IsFacebookConnected || readRequest.FBObject == null)
                return;

		    DRAVAVAN.Lotto.Facebook.FacebookUserVO friendData = new DRAVAVAN.Lotto.Facebook.FacebookUserVO();
		    friendData.ID = readRequest.From.ID;
		    friendData.FirstName = readRequest.From.Name;
		    // The empty last name makes the base cell's label the sender name plus a space, and
		    // the next line replaces that label anyway.
		    friendData.LastName = string.Empty;
		    this.FacebookUserData = friendData;
		    this.Name = readRequest.From.Name + " sent you a gift!";
		    
		    Int32 cmsId = readRequest.FBObject.Data.CMSID;
		    
		    List<GiftDataVO> giftList = AppContent.Instance.AppData.GamePlayBlastMode.FacebookGiftDataVOs;
		    
		    foreach (GiftDataVO data in giftList)
		    {
		        // Gift IDs are strings parsed here, and a non-numeric ID throws. Example: CMSID 1
		        // matching ID "1" with Quantity 500 puts 500 on both labels.
		        if (cmsId == int.Parse(data.ID))
		        {
		            boostAmountTxt.text = data.Quantity.ToString();
		            chipAmountTxt.text = data.Quantity.ToString();
					m_Quantity = data.Quantity;
					break;
		        } 
		    }
		    
		    // Set chip gift
		    if (cmsId == 1)
		    {
		        // Only CMSID 1 turns on the chip graphic; for other gifts chipGO keeps its prefab
		        // state.
		        chipGO.SetActive(true);
		    } 
        }

        private void HandleOnCheckBoxPressed(object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            // Selection flips before the check, so the sound follows the new state: becoming
            // selected plays LBROWOFF and becoming deselected plays LBROWON.
            checkBoxBtn.IsSelected = !checkBoxBtn.IsSelected;
            if(checkBoxBtn.IsSelected)
                AppContent.Instance.AudioManager.PlayUnique("LBROWOFF.wav");
            else
                AppContent.Instance.AudioManager.PlayUnique("LBROWON.wav");
        }

        #endregion Private Methods
        
        #region Public Methods
        public override void AddListeners()
        {
            base.AddListeners();
            checkBoxBtn.OnPressed += HandleOnCheckBoxPressed;
        }
        
        public override void RemoveListeners()
        {
            base.RemoveListeners();
            checkBoxBtn.OnPressed -= HandleOnCheckBoxPressed;
        }
        
        public void AcceptGift()
        {
            Debug.Log("AcceptGift(): readRequest.RequestID: " + readRequest.RequestID);
            
            // Only the part before the first underscore is sent. Example: "123_456" sends "123",
            // and an ID with no underscore is sent whole.
            string[] IDs = readRequest.RequestID.Split('_');

            FacebookRedeemGiftDataService service = new FacebookRedeemGiftDataService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, readRequest.FBObject.Data.CMSID.ToString(), IDs[0]);
            service.Call(HandleRedeemGiftServiceSuccess, HandleRedeemGiftServiceFailure);
        }

        private void HandleRedeemGiftServiceSuccess(object sender, RESTServiceEventArgs e)
        {
            Debug.Log("HandleRedeemGiftServiceSuccess: readRequest.RequestID: " + readRequest.RequestID);

            // Hiding, crediting and list removal all wait for Facebook's delete callback, which
            // runs only after the redeem succeeded.
            FacebookManager.Instance.DeleteReadRequest(readRequest.RequestID, (IGraphResult _result) =>
            {
                transform.gameObject.SetActive(false);

                // if chips
                Int32 cmsid = readRequest.FBObject.Data.CMSID;
                if (cmsid == 1)
                {
                    AppContent.Instance.UserData.ChangeChips(m_Quantity, false);
                }
                // Removes the same readRequest instance this cell holds.
                FacebookManager.Instance.PlayerUser.ReadRequests.ReadRequests.Remove(readRequest);
                AppContent.Instance.UserData.GiftTotal--;
                OnRefreshInboxCells.Dispatch(this, null);
            });
        }

        private void HandleRedeemGiftServiceFailure(object sender, RESTServiceEventArgs e)
        {
            // The failure path leaves the request in the player's list and GiftTotal unchanged.
            AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR", false).AddMessage("Unable to sync with server.", false), e.Service.DebugLog, e.Service.CalledURL, "HandleRedeemGiftServiceFailure");
            transform.gameObject.SetActive(false);
            OnRefreshInboxCells.Dispatch(this, null);
        }
        #endregion Public Methods

    }
}
