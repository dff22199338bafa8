/*
 * Base content type for the TK2D screens; it adds no members to AbstractContent.
 */
using Altetia.Content;

namespace DRAVAVAN.Lotto.UI
{
    public class BaseLottoTK2DContent : AbstractContent
    {
        #region constructor

        public BaseLottoTK2DContent() { }
        
        #endregion

    }
}
