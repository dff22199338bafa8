namespace DRAVAVAN.Lotto.Facebook
{
    /// <summary>
    /// Facebook constant values used by all Facebok managers
    /// </summary>
    public static class FacebookConstants
    {
        //Permission Keys
        public const string PERMISSION_EMAIL = "email";                             //Permission key declaring user email
        /// <summary>
        /// Permission keys and status strings must match the values the Graph API returns exactly.
        /// </summary>
        public const string PERMISSION_USER_FRIENDS = "user_friends";               //Permission key declaring user friends
        public const string PERMISSION_PUBLIC_PROFILE = "public_profile";           //Permission key declaring user public profile

        //Permission Status
        public const string PERMISSION_STATUS_GRANTED = "granted";                  //Permission granted
        public const string PERMISSION_STATUS_DECLINED = "declined";                    //Permission declined

        //Facebook Graph API Keys (Most of these can be declared statically since they do not change unless Facebook updates version)
        public const string API_PERMISSIONS = "/me/permissions";                                                                        //Current permissions
        /// <summary>
        /// Only the fields listed after "fields=" come back in the profile response; any new field
        /// has to be added to this query.
        /// </summary>
        public const string API_ME = "/me?fields=id,email,token_for_business,first_name,last_name";   //Personal profile, available fields http://developers.facebook.com/docs/graph-api/using-graph-api/#fields
        public const string API_MY_PROFILE_PICTURE = "/me/picture";                                                                     //Personal profile picture
        /// <summary>
        /// The query ends in "limit=", so callers must append a number, for example
        /// "...&amp;limit=25"; used alone, it sends an empty limit.
        /// </summary>
        public const string API_APP_FRIENDS = "/me/friends?fields=first_name,last_name&limit=";                                         //Friends of the user that already gave us the app declined specified in unity_prefab_setups -> platform_specific_prefabs -> Facebook
        /// <summary>
        /// This is a suffix: the user id goes in front of it, giving "/{user-id}/picture".
        /// </summary>
        public const string API_USER_PROFILE_PICTURE = "/picture";                                                                      //Friend profile picture accessed by appending the user Id to call like http://graph.facebook.com/{user-id}/picture
        public const string API_INVITABLE_FRIENDS = "/me/invitable_friends";                                                            //Friends who have not yet accepted our invitation
        public const string API_READ_REQUESTS = "/me/apprequests?fields=id,application,to,from,data,message,action_type,object,created_time";    //Apps requests from other players and from notifications
    }
}
