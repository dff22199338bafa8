/*
 * Base for promo server replies: reads the errorCode and errorDescription JSON fields; the promo
 * services treat ErrorCode 0 as success.
 */
using Altetia.Data;

namespace DRAVAVAN.Common.Promo
{
	public class BasePromoServerDataVO : KAbstractDataVO
	{
		public int ErrorCode;
		public string ErrorDescription;
		
		public BasePromoServerDataVO () : base()
		{
			
		}
		
		public override void DeserializeProperties()
		{
			this.ErrorCode = base.Serialization.DeserializeElement<int>("errorCode");
			this.ErrorDescription = base.Serialization.DeserializeElement<string>("errorDescription");
		}
	}
}
