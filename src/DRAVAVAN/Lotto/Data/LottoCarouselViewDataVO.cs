/*
 * Passes the index the lotto carousel view starts from.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class LottoCarouselViewDataVO : KAbstractDataVO {
        public int StartIndex;
    }
}
