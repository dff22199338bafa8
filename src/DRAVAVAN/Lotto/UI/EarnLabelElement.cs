/*
 * Lays out an earn label: it writes the text, measures the label, background and chip icon widths,
 * and then places the label and the chip icon to its right along x.
 */
using Altetia.Core;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Earn label element
    /// </summary>
    public class EarnLabelElement : KMonoBehaviour
    {
        [SerializeField] GameObject Background;
        [SerializeField] TextMeshPro LabelLbl;
        [SerializeField] Transform ChipIcon;

        public void SetLabel(string _lbl)
        {
            LabelLbl.text = _lbl;
            // This makes TextMeshPro rebuild the mesh now, so the bounds read below match the new
            // text and not the previous one.
            LabelLbl.ForceMeshUpdate();

            float labelWidth = LabelLbl.bounds.size.x;
            float bgWidth = Background.GetComponent<Renderer>().bounds.size.x;
            float chipSize = ChipIcon.GetComponent<Renderer>().bounds.size.x;

            Vector3 pos = LabelLbl.transform.localPosition;
            pos.x = bgWidth * 0.5f - chipSize * 0.5f;
            LabelLbl.transform.localPosition = pos;

            // The chip sits past the label's half width plus three quarters of a chip. For
            // example, with a background of 4, a chip of 1 and a label of 2, the label goes to 1.5
            // and the chip to 3.25. The chip keeps the label's y and z.
            pos.x += labelWidth * 0.5f + chipSize * 0.75f;
            ChipIcon.localPosition = pos;
        }
    }
}
