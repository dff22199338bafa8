/*
 * Posts a bonus-redeem request for the user whose uuid and email go to the base service. It
 * reports success only when the reply parses and the base flags it as valid.
 */
using System;
using UnityEngine;

using Altetia.Net;

using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Net
{
    public class RedeemDRAVAVANBonusService : BaseLottoService
    {
        #region constructor

        public RedeemDRAVAVANBonusService(string _uuid, string _email)
            : base(_uuid, _email)
        {
            URL = AppContent.Instance.Environment + "redeemDravavanBonus";
        }

        #endregion

        #region abstract function implementation

        protected override bool ValidateResponseData(RESTResponseData _data)
        {
            var vo = new BaseServerDataVO();
            // Both checks must pass: a reply that parses but is flagged invalid still returns
            // false.
            if (DeserializeVO(vo, _data, false, true) && IsValidResponse)
            {
                return true;
            }
            return false;
        }
        
        #endregion
    }
}
