/*
 * One transaction from a promo reply: Type comes from transactionType and Params from
 * responseData. PromoResponseVO sets the back-reference to the owning reply.
 */
using System.Collections.Generic;
using Altetia.Data;

namespace DRAVAVAN.Common.Promo
{
	public class PromoTransactionVO : KAbstractDataVO
	{
		public PromoResponseVO PromoResponseVO;
		
		public string Type;
		public Dictionary<string, object> Params;
		
		public PromoTransactionVO() : base()
		{
			
		}
		
		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
		
		public override void DeserializeProperties()
		{
			this.Type = base.Serialization.DeserializeElement<string>("transactionType");
			this.Params = base.Serialization.DeserializeDictionary<object>("responseData");
		}
	}
}
