/*
 * Extends the generic error popup with a reward amount, a reward type and a sub-message label.
 */
#pragma warning disable 0414

using UnityEngine;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class RewardErrorDataVO : GenericErrorDataVO {
        public int Reward;
        public int RewardType;

        public string SubMessageLbl;

        /// <summary>
        /// This Create hides the base one, so RewardErrorDataVO.Create() must be called to get this
        /// type. It repeats the base default keys and sets SubMessageLbl to empty rather than null.
        /// </summary>
        public static new RewardErrorDataVO Create() {
            RewardErrorDataVO vo = new RewardErrorDataVO();
            vo.HeaderKey = "Generic Error";
            vo.MessageKey = "Generic Error Message";

            vo.SubMessageLbl = string.Empty;

            return vo;
        }
    }

    #region Extensions
    public static class RewardErrorDataVOExtensions {
        public static T AddReward<T>(this T vo, int _reward, int _rewardType) where T : RewardErrorDataVO {
            vo.Reward = _reward;
            vo.RewardType = _rewardType;

            return vo;
        }

        /// <summary>
        /// Follows the same useCopy rule as the base text setters. Because both extension classes
        /// return T, reward calls and generic error calls can be mixed in one chain.
        /// </summary>
        public static T AddSubMessage<T>(this T vo, string _message, bool useCopy = false) where T : RewardErrorDataVO {
            if(useCopy){
                vo.SubMessageLbl = AppContent.Instance.LocaleManager.GetCopy(_message);
            } else {
                vo.SubMessageLbl = _message;
            }

            return vo;
        }
    }
    #endregion
}
