/*
 * Adds nothing to KSimpleButton. JackpotButton derives from it.
 */
using Altetia.TK2D.UIControl;

namespace DRAVAVAN.Lotto.UI
{
    public class BaseLottoBlastButton : KSimpleButton
    {
        public BaseLottoBlastButton() : base()
        {

        }
    }
}
