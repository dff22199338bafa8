/*
 * Sends a mini-registration request and reports the outcome through public fields. The constructor
 * sets the endpoint and form parameters. The base service then passes the reply to
 * ValidateResponseData. If the reply carries one of the checked rejection keys, IsValidLogin is
 * cleared; otherwise the account identity and auth ticket are copied from it.
 */
using System;
using UnityEngine;

using Altetia.Net;

using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Net
{
    public class MiniRegLoginService : BaseLottoService
    {
        #region member variables

        /// <summary>
        /// The identity fields are filled only on an accepted reply. After a rejection they keep
        /// their earlier values.
        /// </summary>
        public string UUID;
        public string Email;
        public string FullName;
        public bool IsFullRegistered;
        public string AuthTicket;
        public bool IsValidLogin;
        public string InvalidMessageKey;
        public bool ShouldValidateAuth;

        #endregion

        #region constructor

        // Mini registration
        public MiniRegLoginService(string _email, string _password, string _confirmEmail, string _confirmPassword)
            : base(null, null)
        {
            URL = AppContent.Instance.Environment + "mini-register";
            AddParam("email", _email);
            AddParam("password", _password);
            AddParam("confirmEmail", _confirmEmail);
            AddParam("confirmPassword", _confirmPassword);

            // Stored at once, so the submitted email is still available when a rejected reply
            // leaves this field unchanged.
            Email = _email;
        }

        #endregion

        #region abstract function implementation

        protected override bool ValidateResponseData(RESTResponseData _data)
        {
            var vo = new MiniRegLoginSRVO();
            // This returns true whenever the reply deserializes, even for a rejected registration.
            // Callers must read IsValidLogin to learn the outcome.
            if (DeserializeVO(vo, _data, false, true))
            {
                // Any one of these five keys marks the registration as rejected.
                if (HasInvalidMessageKey("emailAccountExists") ||
                    HasInvalidMessageKey("silverEmailAccountExists") ||
                    HasInvalidMessageKey("invalidEmail") ||
                    HasInvalidMessageKey("email") ||
                    HasInvalidMessageKey("userPassword"))
                {
                    IsValidLogin = false;
                }
                else
                {
                    UUID = vo.UUID;
                    Email = vo.Email;
                    FullName = vo.FullName;
                    IsFullRegistered = vo.IsFullRegistered;
                    AuthTicket = vo.AuthTicket;
                    ShouldValidateAuth = vo.ShouldValidateAuth;
                    IsValidLogin = true;
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
