/*
 * Subclass of UGUIInteractiveObject that adds no behavior of its own.
 */
using Altetia.UGUI.Controls;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.Controls
{
    public class BaseLottoUGUIButton : UGUIInteractiveObject
    {
        public BaseLottoUGUIButton() : base()
        {
            
        }
    }
}
