/*
 * Base for server replies that report a status string. Errors are read only when status is exactly
 * "bad", compared case-sensitively; for any other status Errors stays null.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
	public class BaseServerDataVO : KAbstractDataVO {

		public string Status;
		public List<ServerErrorVO> Errors;

		public BaseServerDataVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			Status = Serialization.DeserializeElement<string>("status");

			if (Status == "bad") {
				Errors = Serialization.DeserializeListVO<ServerErrorVO>("errors");
			}
		}
	}
}
