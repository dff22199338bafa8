/*
 * Posts the Facebook bonus-redeem request for the given uuid and email. Success needs both a reply
 * that deserializes and IsValidResponse from the base.
 */
using System;
using UnityEngine;

using Altetia.Net;

using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Net
{
    public class RedeemFacebookBonusService : BaseLottoService
    {
        #region constructor

        public RedeemFacebookBonusService(string _uuid, string _email)
            : base(_uuid, _email)
        {
            URL = AppContent.Instance.Environment + "redeemFacebookBonus";
        }

        #endregion

        #region abstract function implementation

        protected override bool ValidateResponseData(RESTResponseData _data)
        {
            var vo = new BaseServerDataVO();
            // A reply that parses but is flagged invalid by the base returns false.
            if (DeserializeVO(vo, _data, false, true) && IsValidResponse)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
