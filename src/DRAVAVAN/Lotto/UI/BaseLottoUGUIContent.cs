/*
 * Base content type for the uGUI screens; it adds no members to AbstractContent.
 */
using UnityEngine.UI;
using Altetia.Content;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class BaseLottoUGUIContent : AbstractContent
    {
        #region constructor

        public BaseLottoUGUIContent() { }

        #endregion
    }
}
