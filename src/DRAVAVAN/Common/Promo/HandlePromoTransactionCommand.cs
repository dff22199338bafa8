using System;
using System.Collections.Generic;
using Altetia.Command;
using Altetia.Net;
using DRAVAVAN.Lotto;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using UnityEngine;

namespace DRAVAVAN.Common.Promo
{
	/// <summary>
	/// Applies one promo transaction. A reward transaction is shown in the reward dialog, which
	/// credits its chips or tokens as it closes; the server booked them when the key was checked, so
	/// the tokens are then read back from it and the command completes. Other transaction types are
	/// only tracked.
	/// </summary>
	public class HandlePromoTransactionCommand : AbstractCommand
	{
		public const string TRANSACTION_TYPE_REWARD = "reward";

		private const string PARAM_REWARD_TYPE = "rewardType";
		private const string PARAM_QUANTITY = "quantity";

		private PromoTransactionVO m_Transaction;

		public HandlePromoTransactionCommand(PromoTransactionVO _transaction)
		{
			m_Transaction = _transaction;
		}

		protected override void DisposeSelf()
		{
			m_Transaction = null;
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			Dictionary<string, object> trackingParams = new Dictionary<string, object>();
			trackingParams.Add("promo-key", m_Transaction.PromoResponseVO != null ? m_Transaction.PromoResponseVO.PromoKey : string.Empty);
			trackingParams.Add("transactionType", m_Transaction.Type);
			AppContent.Instance.TrackingManager.TrackEvent("PROMO_TRANSACTION", trackingParams, TrackingConstants.SDK_LOTTO_SET);

			int rewardType;
			int quantity;
			if (m_Transaction.Type != TRANSACTION_TYPE_REWARD || !TryGetReward(out rewardType, out quantity))
			{
				CompleteCommand();
				return;
			}

			AppContent.Instance.ShowRewardError(RewardErrorDataVO.Create()
				.AddHeader("CONGRATULATIONS!")
				.AddMessage("Your promotion reward has been added to your account.")
				.AddButton("OKAY")
				.AddReward(quantity, rewardType)).OnPlayOutComplete += HandleRewardOnPlayOutComplete;
		}

		private void HandleRewardOnPlayOutComplete(object _sender, EventArgs _e)
		{
			new LoadUserTokenBalanceService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress)
				.Call(HandleTokenBalanceOnSuccess, (_service, _args) => CompleteCommand());
		}

		private void HandleTokenBalanceOnSuccess(object _sender, RESTServiceEventArgs _e)
		{
			AppContent.Instance.UserData.Tokens = _e.CastService<LoadUserTokenBalanceService>().Tokens;
			CompleteCommand();
		}

		/// <summary>
		/// Reads the reward of a transaction. The promo server names the currency with its own
		/// strings, which map onto the local reward types.
		/// </summary>
		private bool TryGetReward(out int _rewardType, out int _quantity)
		{
			_rewardType = RewardTypeConstants.REWARD_TYPE_CHIPS;
			_quantity = 0;

			Dictionary<string, object> parameters = m_Transaction.Params;
			if (parameters == null || !parameters.ContainsKey(PARAM_REWARD_TYPE) || !parameters.ContainsKey(PARAM_QUANTITY))
			{
				return false;
			}

			string promoRewardType = Convert.ToString(parameters[PARAM_REWARD_TYPE]);
			if (promoRewardType == RewardTypeConstants.PROMO_REWARD_TYPE_TOKENS)
			{
				_rewardType = RewardTypeConstants.REWARD_TYPE_TOKENS;
			}
			else if (promoRewardType != RewardTypeConstants.PROMO_REWARD_TYPE_CHIPS)
			{
				Debug.LogWarning("[Promo Transaction] - Unknown reward type " + promoRewardType);
				return false;
			}

			_quantity = Convert.ToInt32(parameters[PARAM_QUANTITY]);
			return _quantity > 0;
		}
	}
}
