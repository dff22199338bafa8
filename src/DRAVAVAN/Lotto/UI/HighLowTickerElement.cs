/*
 * Holds a ticker text label and two public transforms, StartTransform and EndTransform, for other
 * code to use; SetLabel only replaces the label text.
 */
using Altetia.Core;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class HighLowTickerElement : KMonoBehaviour
    {
        [SerializeField] public Transform StartTransform;
        [SerializeField] public Transform EndTransform;
        [SerializeField] public TextMeshPro LabelLbl;

        public override void Awake()
        {
            base.Awake();
        }

        public void SetLabel(string _txt)
        {
            LabelLbl.text = _txt;
        }
    }
}
