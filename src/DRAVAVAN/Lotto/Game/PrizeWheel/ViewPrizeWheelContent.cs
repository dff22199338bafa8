/*
 * Holds the inspector-assigned parts of the prize-wheel screen: the wheel container, navigation
 * and spin buttons, the template slot item, win particles and a transition manager. It also
 * initializes that manager when Awake runs. The controller reads these fields to build the wheel
 * and wire its buttons.
 */
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.UI;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class ViewPrizeWheelContent : BaseLottoUGUIContent
    {
        //
        //RectTransforms
        //
        [SerializeField]
        [Header("RectTransforms")]
        public RectTransform WheelContainer;

        //
        // Buttons
        //
        [SerializeField]
        [Header("Buttons")]
        public BaseLottoUGUIButton BackBtn;

        [SerializeField]
        public BaseLottoUGUIButton AboutBtn;

        [SerializeField]
        public BaseLottoUGUIButton RulesBtn;

        [SerializeField]
        public BaseLottoUGUIButton FactsBtn;

        /// <summary>
        /// Its press and release events drive dragging and spinning in PrizeWheelControl.
        /// </summary>
        [SerializeField]
        public InvisibleButton SpinBtn;

        //
        // Elements
        //
        [SerializeField][Header("Elements")]
        public PrizeWheelItem WheelItem;

        [SerializeField]
        public ParticleSystem WinParticles;

        [SerializeField]
        public ViewPrizeWheelTransitionManager TransitionManager;

        /// <summary>
        /// Runs the base Awake first and then initializes the transition manager.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            TransitionManager.Init();
        }
    }
}
