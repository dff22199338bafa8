/*
 * One launch activity from a promo reply: Type and Params are read from the type and params JSON
 * fields. PromoResponseVO sets the back-reference to the owning reply.
 */
using System.Collections.Generic;
using Altetia.Data;

namespace DRAVAVAN.Common.Promo
{
	public class PromoLaunchActivityVO : KAbstractDataVO
	{
		public PromoResponseVO PromoResponseVO;
		
		public string Type;
		public Dictionary<string, object> Params;
		
		public PromoLaunchActivityVO () : base()
		{
			
		}
		
		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
		
		public override void DeserializeProperties()
		{
			this.Type = base.Serialization.DeserializeElement<string>("type");
			this.Params = base.Serialization.DeserializeDictionary<object>("params");
		}
	}
}
