/*
 * Wraps a list of Facebook users that is read from and written to the "data" element.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookFriendsVO : KAbstractDataVO
	{
		public List<FacebookUserVO> Friends;
		
		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeListVO<FacebookUserVO>("data", Friends);
		}
		
		public override void DeserializeProperties()
		{
			Friends = Serialization.DeserializeListVO<FacebookUserVO>("data");
		}
		
		#endregion
		
		protected override void DisposeSelf()
		{
			// Clear also empties the list for anyone else holding the same reference, before this
			// object drops it.
			if (Friends != null)
			{
				Friends.Clear();
				Friends = null;
			}
			
			base.DisposeSelf();
		}
	}
}
