/*
 * Sends an auth ticket to the validation endpoint. The call counts as successful whenever the
 * reply deserializes; no field of the reply is read.
 */
using System;
using UnityEngine;

using Altetia.Net;

using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Net
{
    public class ValidateAuthTicketService : BaseLottoService
    {
        #region constructor

        public ValidateAuthTicketService(string _authTicket)
            : base(null, null)
        {
            URL = AppContent.Instance.Environment + "validate-auth-ticket";
            AddParam("authTicket", _authTicket);
        }

        #endregion

        #region abstract function implementation

        protected override bool ValidateResponseData(RESTResponseData _data)
        {
            var vo = new BaseServerDataVO();
            
            // The last argument is false here, while the other services in this document pass
            // true. What that flag changes is decided inside DeserializeVO.
            if (DeserializeVO(vo, _data, false, false))
            {
                return true;
            }
            return false;
        }

        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }

        #endregion
    }
}
