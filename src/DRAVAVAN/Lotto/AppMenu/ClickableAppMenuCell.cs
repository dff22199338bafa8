/*
 * Implements a menu cell that shows its data's label and an optional divider. Its font size is
 * scaled from the prefab size, just as the base class scales the row height. A click flips the
 * data's selected state, then runs the data callback, then raises OnClick.
 */
using Altetia.Core;
using Altetia.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace DRAVAVAN.Lotto.AppMenu
{
    /// <summary>
    /// Basic clickable menu cell.
    /// Has a label and an optional divider.
    /// </summary>
    public class ClickableAppMenuCell : AbstractAppMenuCell {

        [SerializeField]
        public TextMeshProUGUI LabelTxt;
        [SerializeField]
        public GameObject Divider;

        private float m_OriginalFontSize;

        public override void Awake()
        {
            base.Awake();
            // Capturing the prefab size here keeps scaling from compounding. For example, a font
            // size of 20 with Scale 1.5 always gives 30. This requires Awake to run before Data is
            // first assigned.
            m_OriginalFontSize = LabelTxt.fontSize;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // The flip happens before TriggerCallback, so the callback sees the new IsSelected
            // value.
            Data.IsSelected = !Data.IsSelected;
            TriggerCallback();
            DispatchOnClick();
        }

        protected override void UpdateData()
        {
            base.UpdateData();
            UpdateLabel ();
            UpdateDivider();
        }

        protected override void UpdateScale()
        {
            base.UpdateScale();
            LabelTxt.fontSize = m_OriginalFontSize * Data.Scale;
        }

        private void UpdateLabel()
        {
            LabelTxt.text = Data.Label;
        }

        private void UpdateDivider()
        {
            // Cells without a divider leave this field null and skip the step.
            if (Divider != null)
            {
                Divider.SetActive(Data.ShowDivider);
            }
        }
    }
}
