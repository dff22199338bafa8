/*
 * Base for server replies that report status as an integer errorCode plus errorDescription text.
 * The subclasses here call this first and read their own payload only when ErrorCode is 0.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class BaseServer20DataVO : KAbstractDataVO {

		public int ErrorCode;
		public string ErrorDescription;

		public BaseServer20DataVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			ErrorCode = Serialization.DeserializeElement<int>("errorCode");
			ErrorDescription = Serialization.DeserializeElement<string>("errorDescription");
		}

	}
}
