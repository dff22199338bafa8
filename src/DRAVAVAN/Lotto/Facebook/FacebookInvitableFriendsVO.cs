/*
 * Holds the list of invitable friends under the "data" element. The read-only property returns
 * that same list, so callers can still change its contents.
 */
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Facebook
{
	public class FacebookInvitableFriendsVO : KAbstractDataVO
	{
		private List<FacebookInvitableFriendVO> invitableFriends;

		public List<FacebookInvitableFriendVO> InvitableFriends
		{
			get { return invitableFriends; }
		}

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeListVO<FacebookInvitableFriendVO>("data", invitableFriends);
		}
		
		public override void DeserializeProperties()
		{
			invitableFriends = Serialization.DeserializeListVO<FacebookInvitableFriendVO>("data");
		}
		#endregion

		protected override void DisposeSelf()
		{
			// Clearing empties the list for any caller that kept the reference returned by
			// InvitableFriends.
			if (invitableFriends != null)
			{
				invitableFriends.Clear();
				invitableFriends = null;
			}

			base.DisposeSelf();
		}
	}
}
