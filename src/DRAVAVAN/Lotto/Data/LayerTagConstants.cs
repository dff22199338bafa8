namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Contains Defauult Unity's tags and layers as well as custom taken on the project
    /// </summary>
    public static class LayerTagConstants
    {
        //tags (for some actual gameobjects in the scene)
        public const string TAG_CAMERA2DTK2D = "Camera2DTK2D";   //user to know if this is the main camera
        /// <summary>
        /// Tag strings must match tags defined in the project's tag list exactly, or lookups by tag
        /// find nothing.
        /// </summary>
        public const string TAG_TAPJOYGO = "TapjoyGO";                  //used by Tapjoy to tell this agent thats the gameobject to pause
        public const string TAG_FWEVENTSYSTEM = "FWEventSystem";        //used to classify out click, drag, point... events from tooltips
        public const string TAG_FWCONTENTROOTTK2D = "FWContentRootTK2D";//user to know if this is the content root for the entire framework 2D
        public const string TAG_CAMERA2DUGUI = "Camera2DUGUI";
        public const string TAG_FWCONTENTROOTUGUI = "FWContentRootUGUI";//user to know if this is the content root for the entire framework UI
        public const string TAG_CAMERABLACKOVERLAY = "CameraBlackOverlay";  //tag for the gameobject that holds the black overlay of the camera used for resolution announcement

        // layers of Unity extended to the ones we need
        public const string LAYER_DEFAULT = "Default";                  // unused (present in all prefabs by default)
        public const string LAYER_TRANSPARENTFX = "TransparentFX";      // unused (present in all prefabs by default)
        public const string LAYER_IGNORE_RAYCAST = "Ignore Raycast";    // unused (present in all prefabs by default)
        public const string LAYER_WATER = "Water";                      // unused
        public const string LAYER_UI = "UI";
        /// <summary>
        /// Layer names must match the project's layer list; a name missing there yields no layer
        /// when converted to an index or mask.
        /// </summary>
        public const string LAYER_TK2DDISPLAY = "TK2DDisplay";          // used by all tk2d sprites to calculate bounding boxes and adjust them to menu positions
        public const string LAYER_TK2DINPUT = "TK2DInput";              // used for click/touch detection on tk2d
        public const string LAYER_LOTTOTICKETNUMBERS = "LottoTicketNumbers";// used by the bonus phrase on VIP cards
        public const string LAYER_LOTTOBALLS = "LottoBalls";            // used for the colliders with box shape for Powerball balls to test collision in a perfect square
        public const string LAYER_3DDISPLAY = "3DDisplay";              // used for the Powerball 3D mesh
        public const string LAYER_PARTICLECOLLIDER = "ParticleCollider";// used for the colliders on the Powerball balls, so they repel each other
        public const string LAYER_SCRATCHCOLLIDER = "ScratchCollider";  // used for the mask of the username, so it can be scratched
        public const string LAYER_UGUIDISPLAY = "UGUIDisplay";          // used for UGUI elements that need alpha based picking
        public const string LAYER_PROGRESSBARPARTICLES = "ProgressBarParticles";   // default layer for progress bar particles
        public const string LAYER_UGUICOLLIDER = "UGUICollider";        // unused
        public const string LAYER_BALLPARTICLES = "BallParticles";      // default layer for the ball particle FX
        public const string LAYER_MAINMENUPARTICLES = "MainMenuParticles";  // default layer for the main menu particle FX
        public const string LAYER_CARDPARTICLES = "CardParticles";          // default layer for the card particle FX
        public const string LAYER_MAINMENUSPARKLES = "MainMenuSparkles";    // default layer for the main menu sparkle FX
        public const string LAYER_TOKENPARTICLES = "TokenParticles";        // default layer for the token particle FX that appears on scratch cards
        public const string LAYER_FIREWORKPARTICLES = "FireWorkParticles";        // default layer for the firework particle FX that appears on scratch cards
    }

    public static class MaskConstants
    {
        /// <summary>
        /// These masks are static fields, not constants, so they hold no layers until assigned at
        /// runtime; reading one earlier gives an empty mask that hits nothing.
        /// </summary>
        public static UnityEngine.LayerMask MASK_LOTTO_BALLS;
        public static UnityEngine.LayerMask MASK_TK2D_DISPLAY;
        public static UnityEngine.LayerMask MASK_TK2D_INPUT;
        public static UnityEngine.LayerMask MASK_SCRATCH_COLLIDER;
    }
}
