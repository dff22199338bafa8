/*
 * Grid cell behaviour whose only member is an inspector-assigned Highlight object.
 */
using UnityEngine;
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
    public class CollectionGridElement : KMonoBehaviour
    {
        #region INSPECTOR

        [SerializeField]
        public GameObject Highlight;
        #endregion

    }
}
