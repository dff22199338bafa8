/*
 * Draws one lotto ball button for a LottoNumberVO state, and setting CurrentState restyles three
 * images and the number text at once. UpdateState chooses between two layouts by
 * IsPowerPrizeStepTwo. In both layouts all three images take the same state color, and the text
 * takes the state's font material when one is assigned. The normal layout also depends on
 * UseBallOutlineGraphics, which decides whether a selection shows the outline or filled image
 * instead of the ball.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Altetia.UGUI.Controls;
using Altetia.Audio;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class LottoNumberButton : UGUIInteractiveObject
	{
		[SerializeField]
		private TextMeshProUGUI NumberTxt;
		[SerializeField]
		private Image BallImg;
		[SerializeField]
		private Image OutlineImg;
		[SerializeField]
		private Image FilledImg;
        /// <summary>
        /// There is one color and one font material per LottoNumberVO state. A null material leaves
        /// the text's current material in place.
        /// </summary>
        [SerializeField, HideInInspector]
        public Color SelectedColor;
        [SerializeField, HideInInspector]
        public Color UnselectedColor;
        [SerializeField, HideInInspector]
        public Color QuickSelected;
        [SerializeField, HideInInspector]
        public Material SelectedMaterial;
        [SerializeField, HideInInspector]
        public Material UnselectedMaterial;
        [SerializeField, HideInInspector]
        public Material QuickMaterial;
        /// <summary>
        /// Both flags are read on every UpdateState, so changing them has no visual effect until
        /// CurrentState is set again or Awake runs.
        /// </summary>
        [HideInInspector]
        public bool UseBallOutlineGraphics;
        [HideInInspector]
        public bool IsPowerPrizeStepTwo;

        public LottoNumberButton()
        {
        }

        private Vector3 m_OriginalScale;

        /// <summary>
        /// Backing field, Unselected by default. Only the property setter triggers restyling.
        /// </summary>
        private DRAVAVAN.Lotto.Data.LottoNumberVO.State m_CurrentState;
        public DRAVAVAN.Lotto.Data.LottoNumberVO.State CurrentState
        {
            get
            {
                return this.m_CurrentState;
            }
            set
            {
                // There is no equality check, so assigning the current state again still reapplies
                // every visual.
                this.m_CurrentState = value;
                this.UpdateState();
            }
        }
        /// <summary>
        /// Reads and writes the label text directly, so the number is held as a string and never
        /// parsed.
        /// </summary>
        public string Number
        {
            get
            {
                return this.NumberTxt.text;
            }
            set
            {
                this.NumberTxt.text = value;
            }
        }

        public override void Awake()
        {
            base.Awake();
            // Applies the styling for whatever state is held when the component wakes, which is
            // Unselected by default.
            this.UpdateState();
        }

        private void UpdateState()
        {
            if (IsPowerPrizeStepTwo)
            {
                UpdatePowerPrizeStepTwoState();
            }
            else
            {
                UpdateNormalState();
            }
        }

        /// <summary>
        /// In the step-two layout only Unselected shows the ball image. Selected and QuickSelected
        /// hide all three images, so those two states are told apart only by the number text's font
        /// material.
        /// </summary>
        private void UpdatePowerPrizeStepTwoState()
        {
            switch (this.m_CurrentState)
            {
                case Data.LottoNumberVO.State.Unselected:
                    // All three images share one color per state, so whichever image ends up shown
                    // carries the state color.
                    this.BallImg.color = this.UnselectedColor;
                    this.OutlineImg.color = this.UnselectedColor;
                    this.FilledImg.color = this.UnselectedColor;
                    if (this.UnselectedMaterial != null)
                    {
                        this.NumberTxt.fontSharedMaterial = this.UnselectedMaterial;
                    }

                    this.OutlineImg.gameObject.SetActive(false);
                    this.FilledImg.gameObject.SetActive(false);
                    this.BallImg.gameObject.SetActive(true);
                    break;
                case Data.LottoNumberVO.State.Selected:
                    this.BallImg.color = this.SelectedColor;
                    this.OutlineImg.color = this.SelectedColor;
                    this.FilledImg.color = this.SelectedColor;
                    if (this.SelectedMaterial != null)
                    {
                        this.NumberTxt.fontSharedMaterial = this.SelectedMaterial;
                    }

                    this.OutlineImg.gameObject.SetActive(false);
                    this.FilledImg.gameObject.SetActive(false);
                    this.BallImg.gameObject.SetActive(false);
                    break;
                case Data.LottoNumberVO.State.QuickSelected:
                    this.BallImg.color = this.QuickSelected;
                    this.OutlineImg.color = this.QuickSelected;
                    this.FilledImg.color = this.QuickSelected;
                    if (this.QuickMaterial != null)
                    {
                        this.NumberTxt.fontSharedMaterial = this.QuickMaterial;
                    }

                    this.OutlineImg.gameObject.SetActive(false);
                    this.FilledImg.gameObject.SetActive(false);
                    this.BallImg.gameObject.SetActive(false);
                    break;
                default:
                    // Reached only for a value outside the three enum members, such as an integer
                    // cast to State.
                    throw new NotImplementedException("Unhandled LottoCardBall State: " + this.m_CurrentState);
            }   
        }

        /// <summary>
        /// In the normal layout with UseBallOutlineGraphics on, Selected shows only the outline
        /// image and QuickSelected only the filled image. With it off, both states show the ball
        /// and differ only by color and material.
        /// </summary>
        private void UpdateNormalState()
        {
            switch (this.m_CurrentState)
            {
                case Data.LottoNumberVO.State.Unselected:
                    this.BallImg.color = this.UnselectedColor;
                    this.OutlineImg.color = this.UnselectedColor;
                    this.FilledImg.color = this.UnselectedColor;
                    if (this.UnselectedMaterial != null)
                    {
                        this.NumberTxt.fontSharedMaterial = this.UnselectedMaterial;
                    }

                    this.OutlineImg.gameObject.SetActive(false);
                    this.FilledImg.gameObject.SetActive(false);
                    // Without outline graphics the ball's active flag is left as it was. A ball
                    // that was Selected or QuickSelected therefore stays visible after becoming
                    // Unselected, now in the unselected color.
                    if (this.UseBallOutlineGraphics)
                    {
                        this.BallImg.gameObject.SetActive(false);
                    }
                    break;
                case Data.LottoNumberVO.State.Selected:
                    this.BallImg.color = this.SelectedColor;
                    this.OutlineImg.color = this.SelectedColor;
                    this.FilledImg.color = this.SelectedColor;
                    if (this.SelectedMaterial != null)
                    {
                        this.NumberTxt.fontSharedMaterial = this.SelectedMaterial;
                    }

                    if (this.UseBallOutlineGraphics)
                    {
                        this.OutlineImg.gameObject.SetActive(true);
                        this.FilledImg.gameObject.SetActive(false);
                        this.BallImg.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.OutlineImg.gameObject.SetActive(false);
                        this.FilledImg.gameObject.SetActive(false);
                        this.BallImg.gameObject.SetActive(true);
                    }

                    break;
                case Data.LottoNumberVO.State.QuickSelected:
                    this.BallImg.color = this.QuickSelected;
                    this.OutlineImg.color = this.QuickSelected;
                    this.FilledImg.color = this.QuickSelected;
                    if (this.QuickMaterial != null)
                    {
                        this.NumberTxt.fontSharedMaterial = this.QuickMaterial;
                    }

                    if (this.UseBallOutlineGraphics)
                    {
                        this.OutlineImg.gameObject.SetActive(false);
                        this.FilledImg.gameObject.SetActive(true);
                        this.BallImg.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.OutlineImg.gameObject.SetActive(false);
                        this.FilledImg.gameObject.SetActive(false);
                        this.BallImg.gameObject.SetActive(true);
                    }

                    break;
                default:
                    throw new NotImplementedException("Unhandled LottoCardBall State: " + this.m_CurrentState);
            }
        }
	}
}
