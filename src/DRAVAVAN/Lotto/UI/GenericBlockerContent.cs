/*
 * Content type for the blocker prefab, exposing only the BlockerGO object that
 * GenericBlockerController shows and hides.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class GenericBlockerContent : BaseLottoTK2DContent
    {
        #region serializable member data
		
		[SerializeField]
        public GameObject BlockerGO;

        #endregion

        #region constructor

        public GenericBlockerContent()
        { }

        #endregion
    }
}
