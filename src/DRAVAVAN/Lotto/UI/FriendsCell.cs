/*
 * Shows one Facebook friend as a picture on a renderer's material and a name label. Assigning
 * FacebookUserData fills both at once. The name is first plus last name. The picture is applied at
 * once if already loaded; otherwise it is requested through LoadUserProfilePicture and applied
 * when the load-success event fires. DisposeSelf detaches that handler, drops the data and calls
 * RemoveListeners, which subclasses override together with AddListeners.
 */
using UnityEngine;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Facebook;
using Altetia.Core;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
    public class FriendsCell : KMonoBehaviour
    {
        #region Inspector Properties
        [SerializeField, Header("Misc")]
        protected Renderer ProfilePictureRenderer;
        
        [SerializeField, Header("TextMeshPros")]
        protected TextMeshPro playerName;
        #endregion Inspector Properties
        
        #region Protected Properties
        protected FacebookUserVO m_facebookUserData;
        #endregion Protected Properties

        #region Public Properties Getters/Setters
        
        public FacebookUserVO FacebookUserData
        {
            get 
            {
                return m_facebookUserData; 
            }
            set 
            {
                m_facebookUserData = value;
                // The value must be non-null, because UpdateFacebookData reads its ProfilePicture
                // at once.
                UpdateFacebookData();
            }
        }
        
        public string Name
        {
            set 
            {
                playerName.text = value;   
            }
        }
        
        #endregion Public Properties Getters/Setters
        
        #region Private Methods
        private void UpdateFacebookData()
        {        
            Debug.Log("UpdateFacebookData()");
            if (m_facebookUserData.ProfilePicture == null)
            {
                // The handler is attached before the load starts and stays attached until
                // DisposeSelf removes it.
                m_facebookUserData.OnProfilePictureLoadedSuccess += HandleOnProfilePictureLoadedSuccess;
                m_facebookUserData.LoadUserProfilePicture(145,146);
            }
            else
            {
                ProfilePictureRenderer.material.mainTexture = m_facebookUserData.ProfilePicture;
            }
                
            // Subclasses can replace this label afterwards through Name, as the gift cell does.
            this.Name = m_facebookUserData.FirstName + " " + m_facebookUserData.LastName;
        }

        
        private void HandleOnProfilePictureLoadedSuccess (object _sender, FacebookEventArgs _e)
        {
            ProfilePictureRenderer.material.mainTexture = m_facebookUserData.ProfilePicture;
        }
        
        #endregion Private Methods
        
        public virtual void AddListeners()
        {
        }
        
        public virtual void RemoveListeners()
        {
        }

        protected override void DisposeSelf ()
        {
            // This guard covers disposal before any data was assigned.
            if (m_facebookUserData != null)
            {
                m_facebookUserData.OnProfilePictureLoadedSuccess -= HandleOnProfilePictureLoadedSuccess;
                m_facebookUserData = null;
            }
            RemoveListeners();
            base.DisposeSelf();
        }
    }
}
