/*
 * Passes the store page to open. CHIPS is the only page defined.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class StoreModalDataVO : KAbstractDataVO {
        public enum StorePage { CHIPS }

        public StorePage TargetPage;
    }
}
