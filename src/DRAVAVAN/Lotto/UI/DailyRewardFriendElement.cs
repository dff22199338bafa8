/*
 * Shows a friend's profile picture on a renderer. It uses the picture already cached on the user
 * data, or requests a 146×146 load and applies it when the success event fires. Dispose
 * unsubscribes from that event and drops the data reference.
 */
using Altetia.Core;
using Altetia.TK2D;
using UnityEngine;
using DG.Tweening;
using Altetia.Util;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using DRAVAVAN.Lotto.Facebook;

namespace DRAVAVAN.Lotto.UI
{
	public class DailyRewardFriendElement : KMonoBehaviour
	{
		#region INSPECTOR
		//Facebook Elements
		public Renderer ProfilePictureRenderer;
		public Renderer EdgeRenderer;
		#endregion

		#region MEMBER VARIABLES
		private FacebookUserVO m_Data;
        
		#endregion

		#region LIFECYCLE

		public DailyRewardFriendElement ()
		{
		}

        public FacebookUserVO Data
        {
            get
            {
                return m_Data;
            }
            set
            {
                m_Data = value;
                UpdateFacebookData();
            }
        }
        
        #endregion
        #region HELPER METHODS
        private void UpdateFacebookData()
        {
            // With no cached picture, the handler is subscribed before the load starts, so a
            // success raised during the call is still caught.
            if(m_Data.ProfilePicture == null)
            {
                m_Data.OnProfilePictureLoadedSuccess += HandleOnProfilePictureLoadedSuccess;
                m_Data.LoadUserProfilePicture(146, 146);
            }
            else
            {
                // Setting material rather than sharedMaterial gives this renderer its own material
                // instance, so other renderers keep their texture.
                ProfilePictureRenderer.material.mainTexture = m_Data.ProfilePicture;
            }
        }
        
        void HandleOnProfilePictureLoadedSuccess(object _sender, FacebookEventArgs _e)
        {
            Texture2D profileImage = m_Data.ProfilePicture;
            ProfilePictureRenderer.material.mainTexture = profileImage;
        }
        #endregion

		protected override void DisposeSelf ()
		{
            if(m_Data != null)
            {
                // Unsubscribing stops user data that outlives this element from calling into it
                // after disposal.
                m_Data.OnProfilePictureLoadedSuccess -= HandleOnProfilePictureLoadedSuccess;
                m_Data = null;
            }
            base.DisposeSelf();
		}
	}
}
