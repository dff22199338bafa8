using Altetia.Event;
using Altetia.UGUI.Controls;
using UnityEngine;
using UnityEngine.Rendering;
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
