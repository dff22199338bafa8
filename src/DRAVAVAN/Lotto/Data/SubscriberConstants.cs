namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// All the constants used as KEYS when doing Subscribe / Unsubscribe of EventBus in Brix
    /// </summary>
    public static class SubscriberConstants
    {
        //LottoHUD
        public const string HIDE_HUD_PROFILE_BTN = "hide_hud_profile_btn";
        /// <summary>
        /// Event keys come in show/hide and enable/disable pairs; a subscriber must unsubscribe
        /// with the same key string it subscribed with.
        /// </summary>
        public const string SHOW_HUD_PROFILE_BTN = "show_hud_profile_btn";
        public const string DISABLE_ALL_HUD_INTERACTIONS = "disable_all_hud_interactions";
        public const string ENABLE_ALL_HUD_INTERACTIONS = "enable_all_hud_interactions";

        //Tickets
        public const string TICKET_STATE_UPDATE_NORMAL = "ticket_state_update_normal";
        public const string TICKET_STATE_UPDATE_WILD = "ticket_state_update_wild";

        //Segments
        public const string SEGMENTATIONS_COMPLETE = "segmentations_complete";

        // Get More Chips pressed (VIP Intro Card, etc.)
        public const string GET_MORE_CHIPS_PRESSED = "get_more_chips_pressed";

        // click on YES watch a video
        public const string WATCH_VIDEO_PRESSED = "watch_video_pressed";

        // Event to notify listeners that some provider has completed a tx in any HUD screen
        public const string HUD_INTERACTION_PRESSED = "hud_interaction_pressed"; 
        /// <summary>
        /// Every key string must be unique across this class, or unrelated listeners receive each
        /// other's events.
        /// </summary>
        public const string REFRESH_FACEBOOK_STATUS = "refresh_facebook_status";        //Used to update hud when we log in with facebook from the main menu

    }
}
