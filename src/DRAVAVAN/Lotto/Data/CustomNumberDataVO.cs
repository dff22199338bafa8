/*
 * Carries an array of custom numbers together with a LottoTicketElement reference; code fills it
 * and nothing deserializes it.
 */
using Altetia.Data;

using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Data
{
    public class CustomNumberDataVO : KAbstractDataVO
    {
        public int[] customNumbers;

        public LottoTicketElement lottoTicketElement;

        public CustomNumberDataVO()
        {
        }
    }
}
