using System.Collections.Generic;
using Altetia.Command;
using Altetia.DeepLink;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Common.Promo
{
	/// <summary>
	/// Checks every pending promo key with the promo server for the signed-in user and collects
	/// what the valid replies ask for: launch activities and transactions. UserNeedsUpgrade tells
	/// that a key was refused because the user must first upgrade from guest or mini registration.
	/// </summary>
	public class HandlePendingPromoKeysCommand : AbstractCommand
	{
		/// <summary>
		/// The business unit the promo server files this app's promotions under.
		/// </summary>
		private const int LOTTO_BUSINESS_UNIT_ID = 1;

		public List<PromoLaunchActivityVO> LaunchActivities { get; private set; }

		public List<PromoTransactionVO> Transactions { get; private set; }

		public bool UserNeedsUpgrade { get; private set; }

		public HandlePendingPromoKeysCommand()
		{
			LaunchActivities = new List<PromoLaunchActivityVO>();
			Transactions = new List<PromoTransactionVO>();
		}

		protected override void ExecuteActual()
		{
			PromoUtil.ProcessPendingPromo(AppContent.Instance.UserData.UUID, LOTTO_BUSINESS_UNIT_ID, LaunchURLUtil.GetLaunchURL(), HandlePromosProcessed);
		}

		private void HandlePromosProcessed(IEnumerator<PromoResponseVO> _responses, bool _userNeedsUpgrade)
		{
			if (IsDisposed)
			{
				return;
			}

			UserNeedsUpgrade = _userNeedsUpgrade;

			while (_responses.MoveNext())
			{
				PromoResponseVO response = _responses.Current;
				if (response.GetLaunchActivities() != null)
				{
					LaunchActivities.AddRange(response.GetLaunchActivities());
				}

				if (response.GetTransactions() != null)
				{
					Transactions.AddRange(response.GetTransactions());
				}
			}

			CompleteCommand();
		}
	}
}
