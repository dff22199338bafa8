namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// UIManager class is the highest level object running in the en-gine. 
    /// Having global references to EVERYTHING in the game, and managing transitions. 
    /// Therefore it requires a deep understanding of how views (screens with UI in scene) and their depth levels work. 
    /// View is organised by the Layer (parent object which is separated by the different DEPTHS). 
    /// When we are adding a new contact (like more stuff in the disclaimer view), we have to scroll down.
    /// When we want to add a new extra view class, we want to add it to the top only if should be considered above can probably follow the same steps
    /// </summary>
    public static class UIConstants
    {
        #region UGUI

        /// <summary>
        /// Depth grows more negative as a layer goes up, so a layer with a lower depth value draws
        /// over one with a higher value; each new layer needs a depth between its neighbours.
        /// </summary>
        public const string LAYER_UGUI_VIEW = "UGUI VIEW"; //Background UI
        public const float DEPTH_UGUI_VIEW = 0f; //Background sprites

        public const string LAYER_UGUI_MODAL = "UGUI MODAL";
        /// <summary>
        /// The modal layer (-5) sits between the view (0) and the HUD (-10), so the HUD buttons
        /// draw over modals.
        /// </summary>
        public const float DEPTH_UGUI_MODAL = -5f;

        public const string LAYER_UGUI_HUD = "UGUI HUD"; //Step up buttons
        public const float DEPTH_UGUI_HUD = -10f;//1st step: Below modals, above backgrounds

        public const string LAYER_UGUI_DISCLAIMER = "UGUI DISCLAIMER";
        /// <summary>
        /// The disclaimer at -12 slots between the HUD (-10) and prompts (-15) without renumbering
        /// either.
        /// </summary>
        public const float DEPTH_UGUI_DISCLAIMER = -12;

        public const string LAYER_UGUI_PROMPT = "UGUI PROMPT"; //Confirmation popup
        public const float DEPTH_UGUI_PROMPT = -15f;//2nd step

        public const string LAYER_UGUI_UPPER_PROMPT = "UGUI UPPER PROMPT"; //Upper confirmation popup
        public const float DEPTH_UGUI_UPPER_PROMPT = -20f;//3rd step

        public const string LAYER_UGUI_USER_LOGIN = "UGUI USER LOGIN"; //Profile
        public const float DEPTH_UGUI_USER_LOGIN = -60f;//4th step

        public const string LAYER_UGUI_USER_UPPER_LOGIN = "UGUI USER UPPER LOGIN"; //Email Verify popup
        public const float DEPTH_UGUI_USER_UPPER_LOGIN = -65f;

        public const string LAYER_UGUI_APP_MENU = "UGUI APP MENU"; //Hamburger
        public const float DEPTH_UGUI_APP_MENU = -70f;

        public const string LAYER_UGUI_ERROR = "UGUI ERROR";
        public const float DEPTH_UGUI_ERROR = -80f;

        public const string LAYER_UGUI_NO_CONNECTION_ERROR = "UGUI NO CONNECTION ERROR";
        /// <summary>
        /// Errors run from -80 to -95 so a fatal error (-90) covers a no-connection error (-85),
        /// and the Android quit prompt (-95) covers both.
        /// </summary>
        public const float DEPTH_UGUI_NO_CONNECTION_ERROR = -85f;//5th step

        public const string LAYER_UGUI_FATAL_ERROR = "UGUI FATAL ERROR";
        public const float DEPTH_UGUI_FATAL_ERROR = -90f;//5th step

        public const string LAYER_UGUI_ANDROID_QUIT_ERROR = "UGUI ANDROID QUIT ERROR";
        public const float DEPTH_UGUI_ANDROID_QUIT_ERROR = -95f;//6th step

        public const string LAYER_UGUI_LOADER = "UGUI LOADER";  //Animating blue clouds
        public const float DEPTH_UGUI_LOADER = -98f;//7th step

        public const string LAYER_UGUI_LEANPLUM_DIALOG = "UGUI LEANPLUM DIALOG"; // Lean Plum dialog
        /// <summary>
        /// -99 is the most negative UGUI depth, so this dialog draws above the loader at -98; a new
        /// layer meant to go higher still must go below -99.
        /// </summary>
        public const float DEPTH_UGUI_LEANPLUM_DIALOG= -99f; //last

        #endregion

        #region TK2D

        /// <summary>
        /// The TK2D stack follows the same rule as UGUI, but its depths are a separate scale and
        /// are not ordered against the UGUI values.
        /// </summary>
        public const string LAYER_TK2D_VIEW = "TK2D VIEW";
        public const float DEPTH_TK2D_VIEW = 0f; //first step

        public const string LAYER_TK2D_PRIZEWHEEL = "TK2D PRIZEWHEEL";
        public const float DEPTH_TK2D_PRIZEWHEEL = -5f; //second step

        public const string LAYER_TK2D_MODAL = "TK2D MODAL";
        public const float DEPTH_TK2D_MODAL = -10f;

        public const string LAYER_TK2D_HUD = "TK2D HUD"; //Step up buttons
        public const float DEPTH_TK2D_HUD = -20f; //3rd step: Below modals, above backgrounds

        public const string LAYER_TK2D_DISCLAIMER = "TK2D DISCLAIMER";
        public const float DEPTH_TK2D_DISCLAIMER = -25f;

        public const string LAYER_TK2D_MINIGAME = "TK2D MINIGAME"; //Powerball Main
        public const float DEPTH_TK2D_MINIGAME = -30f;//4th step

        public const string LAYER_TK2D_SCRATCHCARD = "TK2D SCRATCHCARD"; //Scratch card main
        public const float DEPTH_TK2D_SCRATCHCARD = -35f;//5th step

        public const string LAYER_TK2D_UPPER_MODAL = "TK2D UPPERMODAL"; //Podium, Disclaimer
        public const float DEPTH_TK2D_UPPER_MODAL = -40f;

        public const string LAYER_TK2D_PROMPT = "TK2D PROMPT"; //Main Prompt
        public const float DEPTH_TK2D_PROMPT = -50f;//6th step

        public const string LAYER_TK2D_SPECIAL_PROMPT = "TK2D SPECIAL_PROMPT"; //VIP Prompt
        public const float DEPTH_TK2D_SPECIAL_PROMPT = -55f;

        public const string LAYER_TK2D_UPPER_PROMPT = "TK2D UPPERPROMPT"; //UpperPrompt
        public const float DEPTH_TK2D_UPPER_PROMPT = -60f; //7th step

        public const string LAYER_TK2D_TUTORIAL = "TK2D TUTORIAL";
        public const float DEPTH_TK2D_TUTORIAL = -70f; //8th step

        public const string LAYER_TK2D_UPPER_TUTORIAL = "TK2D UPPERTUTORIAL";
        public const float DEPTH_TK2D_UPPER_TUTORIAL = -75f;

        public const string LAYER_TK2D_CHEAT_HUD = "TK2D CHEATHUD";
        /// <summary>
        /// Cheat layers at -76 and -77 sit just above the upper tutorial (-75) and under the
        /// blocker (-78), leaving no spare whole number between them.
        /// </summary>
        public const float DEPTH_TK2D_CHEAT_HUD = -76f;

        public const string LAYER_TK2D_CHEAT_MODAL = "TK2D CHEATMODAL";
        public const float DEPTH_TK2D_CHEAT_MODAL = -77f;

        public const string LAYER_TK2D_BLOCKER = "TK2D BLOCKER";
        /// <summary>
        /// The blocker is at -78, above every layer except error, Android quit, host and loader.
        /// </summary>
        public const float DEPTH_TK2D_BLOCKER = -78f;

        public const string LAYER_TK2D_ERROR = "TK2D ERROR";
        public const float DEPTH_TK2D_ERROR = -80f;

        public const string LAYER_TK2D_ANDROID_QUIT = "TK2D ANDROIDQUIT";
        public const float DEPTH_TK2D_ANDROID_QUIT = -85f; //9th step

        public const string LAYER_TK2D_HOST = "TK2D HOST";
        /// <summary>
        /// The host at -90 draws over error dialogs (-80) and the Android quit prompt (-85) but
        /// under the loader (-96).
        /// </summary>
        public const float DEPTH_TK2D_HOST = -90f; //10th step

        public const string LAYER_TK2D_LOADER = "TK2D LOADER";
        public const float DEPTH_TK2D_LOADER = -96f; //last step

        #endregion
    }
}
