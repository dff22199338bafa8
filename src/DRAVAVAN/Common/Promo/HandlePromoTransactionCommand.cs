using System;
using System.Collections.Generic;
using Altetia.Command;
using DRAVAVAN.Lotto;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Common.Promo
{
	/// <summary>
	/// Applies one promo transaction. A reward transaction credits its chips or tokens (the server
	/// has already booked them) and tells the player in the reward dialog; the command completes once
	/// the dialog is closed. Other transaction types are only tracked.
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

			if (rewardType == RewardTypeConstants.REWARD_TYPE_TOKENS)
			{
				AppContent.Instance.UserData.Tokens += quantity;
			}
			else
			{
				AppContent.Instance.UserData.ChangeChips(quantity);
			}

			AppContent.Instance.ShowRewardError(RewardErrorDataVO.Create()
				.AddHeader("CONGRATULATIONS!")
				.AddMessage("Your promotion reward has been added to your account.")
				.AddButton("OKAY", CompleteCommand)
				.AddReward(quantity, rewardType));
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
