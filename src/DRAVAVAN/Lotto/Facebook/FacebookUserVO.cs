/*
 * Holds one Facebook user's profile fields, plus child records for permissions, friends, invitable
 * friends and app requests that are created when first read and that FacebookManager fills from
 * Graph responses. The profile fields map to Graph JSON keys in SerializeProperties and
 * DeserializeProperties. A picture load goes through FacebookManager.Instance, which sends the
 * Graph result back to HandleUserProfilePictureComplete; that method stores the texture and raises
 * the success or failure event. Disposing destroys the texture and clears both events.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookUserVO : KAbstractDataVO
	{
		public string ID;
		public string Email;
		public string FirstName;
		public string LastName;
		public Texture2D ProfilePicture;
		public string TokenForBusiness;

		private FacebookUserPermissionsVO m_UserPermissions;

		private FacebookFriendsVO m_FacebookFriends;

		private FacebookInvitableFriendsVO m_invitableFriends;

		private FacebookReadRequestsVO m_readRequests;

		/// <summary>
		/// Created on first read, so callers can deserialize into it without a null check; the
		/// setter is private.
		/// </summary>
		public FacebookUserPermissionsVO UserPermissions
		{
			get
			{
				if(m_UserPermissions == null)
				{
					m_UserPermissions = new FacebookUserPermissionsVO();
				}
				return m_UserPermissions;
			}
			private set
			{
				m_UserPermissions = value;
			}
		}

		public FacebookFriendsVO FacebookFriends
		{
			get
			{
				if(m_FacebookFriends == null)
				{
					m_FacebookFriends = new FacebookFriendsVO();
				}
				return m_FacebookFriends;
			}
			private set
			{
				m_FacebookFriends = value;
			}
		}

		public FacebookInvitableFriendsVO InvitableFacebookFriends
		{
			get
			{
				if(m_invitableFriends == null)
				{
					m_invitableFriends = new FacebookInvitableFriendsVO();
				}
				return m_invitableFriends;
			}
			private set
			{
				m_invitableFriends = value;
			}
		}

		public FacebookReadRequestsVO ReadRequests
		{
			get
			{
				if(m_readRequests == null)
				{
					m_readRequests = new FacebookReadRequestsVO();
				}
				return m_readRequests;
			}
			private set
			{
				m_readRequests = value;
			}
		}

		public event EventHandler<FacebookEventArgs> OnProfilePictureLoadedSuccess;
		public event EventHandler<FacebookEventArgs> OnProfilePictureLoadedFailure;



		public void LoadUserProfilePicture(int _profilePicWidth, int _profilePicHeight)
		{
			// Goes through the manager, which throws if the SDK is not initialized; the result
			// comes back through HandleUserProfilePictureComplete.
			FacebookManager.Instance.LoadUserProfilePicture(this, _profilePicWidth, _profilePicHeight);
		}

		/// <summary>
		/// An error gives GENERAL_ERROR, a lost session gives USER_NOT_LOGGED_IN, and otherwise the
		/// texture is stored before OK is raised, so handlers can use ProfilePicture.
		/// </summary>
		public void HandleUserProfilePictureComplete(IGraphResult _result)
		{
			Debug.Log("USER PROFILE RETURN " + _result.RawResult + " RESULT ERROR: " + _result.Error);
			if(_result.Error != null) 
			{
				Debug.Log("Error");
				OnProfilePictureLoadedFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.GENERAL_ERROR));
			}
			else if (!FB.IsLoggedIn)
			{
				Debug.Log("Not Logged in");
				OnProfilePictureLoadedFailure.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.USER_NOT_LOGGED_IN));
			}
			else
			{
				Debug.Log("Success");
				ProfilePicture = _result.Texture;
				OnProfilePictureLoadedSuccess.Dispatch(this, new FacebookEventArgs(FacebookEventCodeEnum.OK));
			}
		}
		
		/// <summary>
		/// The keys match the Graph field names that FacebookManager.RequestUserInfo asks for.
		/// </summary>
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<string>("id", ID);
			Serialization.SerializeElement<string>("email", Email);
			Serialization.SerializeElement<string>("first_name", FirstName);
			Serialization.SerializeElement<string>("last_name", LastName);
			Serialization.SerializeElement<string>("token_for_business", TokenForBusiness);
		}
		
		public override void DeserializeProperties()
		{
			ID = Serialization.DeserializeElement<string>("id");
			Email = Serialization.DeserializeElement<string>("email");
			FirstName = Serialization.DeserializeElement<string>("first_name");
			LastName = Serialization.DeserializeElement<string>("last_name");
			TokenForBusiness = Serialization.DeserializeElement<string>("token_for_business");
		}

		protected override void DisposeSelf ()
		{
			OnProfilePictureLoadedSuccess = null;
			OnProfilePictureLoadedFailure = null;
			
			if(ProfilePicture != null)
			{
				// A Texture2D is a Unity object, whose resources are released by Object.Destroy
				// rather than by dropping the reference.
				UnityEngine.Object.Destroy(ProfilePicture);
				ProfilePicture = null;
			}

			base.DisposeSelf ();
		}


	}
}
