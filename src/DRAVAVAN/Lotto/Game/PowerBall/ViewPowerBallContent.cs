/*
 * Holds the inspector-assigned references for the power-ball screen. These include the particle
 * systems, a camera and raw image tied to the ball particles, images that can be re-themed, label
 * materials, buttons, ball targets, layout rect transforms, the ball number text and a transition
 * manager. Other code reads these public fields directly, because the component has almost no
 * behaviour of its own. The only logic is two properties that read the ball's start and stop
 * marker positions each time they are accessed.
 */
using Altetia.Core;

using DRAVAVAN.Lotto.UI;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Game.PrizeWheel;
using Altetia.UGUI.Controls;
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using Altetia.DelayedExecution;

using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
    /// <summary>
    /// Scene component for the power-ball view; it adds serialized references only and builds on
    /// the shared lotto UGUI content base.
    /// </summary>
    public class ViewPowerBallContent : BaseLottoUGUIContent
    {
        /// <summary>
        /// Particle system associated with the ball.
        /// </summary>
        [Header("Ball Particles")]
        [SerializeField] public ParticleSystem BallParticles;

        /// <summary>
        /// Camera assigned alongside the ball particles in the inspector.
        /// </summary>
        [SerializeField] public Camera BallParticleCamera;

        /// <summary>
        /// Raw image assigned alongside the ball particle camera.
        /// </summary>
        [SerializeField] public RawImage BallParticleRenderRawImage;

        /// <summary>
        /// Particle system associated with a win.
        /// </summary>
        [Header("Win Particles")]
        [SerializeField] public ParticleSystem WinParticles;

        //
        // Theme-ables
        //
        [SerializeField]
        [Header("Theme-ables")]
        public Image BallImage;

        [SerializeField] public Image BackgroundImage;

        [SerializeField] public Image TubeForegroundImage;

        [SerializeField] public Image TubeBackgroundImage;

        [SerializeField] public Image LaunchButtonImage;

        [SerializeField] public Image SpringImage;

        [SerializeField] public Image LogoImage;

        [SerializeField] public Image BigPrizeImage;

        [SerializeField] public Image BigPrizeStarburstImage;

        [SerializeField] public Image BigPrizeCupOutlineImage;

        /// <summary>
        /// The nine bumper images are separate fields suffixed 0 through 8, so code that handles
        /// them all must name each one rather than loop over a list.
        /// </summary>
        [SerializeField]
        [Header("Bumper Images")]
        public Image BumperImage_0;

        [SerializeField] public Image BumperImage_1;

        [SerializeField] public Image BumperImage_2;

        [SerializeField] public Image BumperImage_3;

        [SerializeField] public Image BumperImage_4;

        [SerializeField] public Image BumperImage_5;

        [SerializeField] public Image BumperImage_6;

        [SerializeField] public Image BumperImage_7;

        [SerializeField] public Image BumperImage_8;

        /// <summary>
        /// Glow images for the bumpers, also nine separate fields suffixed 0 through 8, matching
        /// the bumper image suffixes.
        /// </summary>
        [Header("Bumper Image Glows")]
        [SerializeField]
        public Image BumperGlow_0;

        [SerializeField] public Image BumperGlow_1;

        [SerializeField] public Image BumperGlow_2;

        [SerializeField] public Image BumperGlow_3;

        [SerializeField] public Image BumperGlow_4;

        [SerializeField] public Image BumperGlow_5;

        [SerializeField] public Image BumperGlow_6;

        [SerializeField] public Image BumperGlow_7;

        [SerializeField] public Image BumperGlow_8;

        /// <summary>
        /// Star images and their glows are kept as two separate lists.
        /// </summary>
        [Header("Stars")]
        [SerializeField]
        public List<Image> StarImages;

        [SerializeField] public List<Image> StarGlows;

        /// <summary>
        /// Every glowing image as one list, plus a separate list for glows on the ball targets.
        /// </summary>
        [Header("All Glowing Elements")]
        [SerializeField]
        public List<Image> GlowElements;

        [SerializeField] public List<Image> BallTargetGlowElements;

        //
        // Materials
        //
        [Header("Materials")]
        [SerializeField]
        public Material PrizeValueLabelMaterial;

        [SerializeField] public Material PrizeValueLabelOutlineMaterial;

        [SerializeField] public Material BallLabelMaterial;

        //
        // Buttons
        //
        [Header("Buttons")]
        [SerializeField]
        public BaseLottoUGUIButton RulesBtn;

        [SerializeField] public BaseLottoUGUIButton FactsBtn;

        [SerializeField] public BaseLottoUGUIButton LaunchBtn;

        /// <summary>
        /// Ball targets as an inspector-ordered list.
        /// </summary>
        [Header("Ball Targets")]
        [SerializeField]
        public List<BallTarget> BallTargets;
        //
        // RectTransforms
        //
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Ball;

        [SerializeField] public RectTransform Spring;


        [SerializeField] public RectTransform PrizeLabelContainer;

        [SerializeField] public RectTransform ScaleContainer;

        [SerializeField] public RectTransform BallContainer;

        [SerializeField] public RectTransform BallPointStart;

        [SerializeField] public RectTransform BallPointStop;

        [SerializeField] public RectTransform Stars;

        [SerializeField] public RectTransform StarsContainer;

        /// <summary>
        /// Collider rect transforms as an inspector-ordered list.
        /// </summary>
        [SerializeField] public List<RectTransform> Colliders;
        //
        // Main Content
        //


        public Vector2 BallStart
        {
            // Reads BallPointStart's local position, relative to its own parent, on each call and
            // converts it to Vector2, which drops z.
            get
            {
                return BallPointStart.transform.localPosition;
            }
        }

        public Vector2 BallStop
        {
            get
            {
                // Same conversion as BallStart, applied to the stop marker.
                return this.BallPointStop.transform.localPosition;
            }
        }

        //
        // TMP Text
        //
        [SerializeField] public TextMeshProUGUI BallNumber;

        //
        // Managers
        //
        [SerializeField]
        public ViewPowerBallTransitionManager TransitionManager;

        /// <summary>
        /// Private vectors held separately from the BallStart and BallStop properties, which read
        /// the marker transforms rather than these fields.
        /// </summary>
        private Vector2 m_BallStart;
        private Vector2 m_BallStop;
    }
}
