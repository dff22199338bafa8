/*
 * Parsed reply to a promo check, holding the key it was created with and lists of launch
 * activities and transactions. The lists are read only when ErrorCode is 0, and each item is given
 * a reference back to this reply.
 */
using System.Collections.Generic;

namespace DRAVAVAN.Common.Promo
{
	public class PromoResponseVO : BasePromoServerDataVO
	{
		private List<PromoLaunchActivityVO> m_launchActivities;
		private List<PromoTransactionVO> m_transactions;
		private readonly string m_promoKey;

		public PromoResponseVO (string promoKey) : base()
		{
			m_promoKey = promoKey;
		}
		
		public string PromoKey
		{
			get { return m_promoKey; }
		}
		
		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
		
		public override void DeserializeProperties ()
		{
			base.DeserializeProperties ();
			
			// On any error code the lists stay null, so both getters return null; a null list in a
			// successful reply is skipped when linking.
			if (this.ErrorCode == 0)
			{
				m_launchActivities = this.Serialization.DeserializeListVO<PromoLaunchActivityVO>("launchActivities");
				m_transactions = this.Serialization.DeserializeListVO<PromoTransactionVO>("transactions");
				
				int count;

				if (m_launchActivities != null)
				{
					count = m_launchActivities.Count;

					for (int i = 0; i < count; i++)
					{
						m_launchActivities[i].PromoResponseVO = this;
					}
				}

				if (m_transactions != null)
				{
					count = m_transactions.Count;
						
					for (int i = 0; i < count; i++)
					{
						m_transactions[i].PromoResponseVO = this;
					}
				}
			}
		}
		
		public List<PromoLaunchActivityVO> GetLaunchActivities()
		{
			return m_launchActivities;
		}
		
		public List<PromoTransactionVO> GetTransactions()
		{
			return m_transactions;
		}
	}
}
