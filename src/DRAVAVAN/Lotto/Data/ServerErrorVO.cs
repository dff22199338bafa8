/*
 * One entry of BaseServerDataVO.Errors, read only when status is "bad": a message string and a
 * name string.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
	public class ServerErrorVO : KAbstractDataVO {

		public string Message;
		public string Name;

		public ServerErrorVO() { }

		// ============================================================
		public override void DeserializeProperties() {
			Message = Serialization.DeserializeElement<string>("message");
			Name = Serialization.DeserializeElement<string>("name");
		}
	}
}
