/*
 * Reads a token balance reply. The capitalised Tokens key is read only when the base parse reports
 * ErrorCode 0.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class LoadUserTokenBalanceSRVO : BaseServer20DataVO {
        public int Tokens;

        public override void DeserializeProperties() {
            base.DeserializeProperties();

            if (ErrorCode == 0) {
                Tokens = Serialization.DeserializeElement<int>("Tokens");
            }
        }
    }
}
