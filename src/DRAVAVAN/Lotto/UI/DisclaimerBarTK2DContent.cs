/*
 * Scene references for the TK2D disclaimer bar: the transform that is animated and its TextMeshPro
 * label.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class DisclaimerBarTK2DContent : BaseLottoTK2DContent
    {
        [Header("Transforms")]
        [SerializeField]
        public Transform Visuals = null;

        [Header("TextMeshPro")]
        [SerializeField]
        public TMPro.TextMeshPro DisclaimerLbl = null;
    }
}
