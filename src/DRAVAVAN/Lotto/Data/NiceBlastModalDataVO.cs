/*
 * Passes the chips awarded to the nice-blast modal.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class NiceBlastModalDataVO : KAbstractDataVO {
        public int ChipsAwarded;
    }
}
