/*
 * Sends an email and password login and sorts a parsed reply into one of three outcomes, read
 * through public fields. The outcomes are bad credentials, a locked account, or success, which
 * copies identity and auth-ticket data from the reply. ValidateResponseData returns true for all
 * three once deserialization succeeds.
 */
using System;
using UnityEngine;

using Altetia.Net;

using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Net
{
    public class SpectrumLoginService : BaseLottoService
    {
        #region member variables

        public string UUID;
        public string Email;
        public string FullName;
        public bool IsFullRegistered;
        public string AuthTicket;
        public bool IsValidLogin;
        /// <summary>
        /// Set true only by the lock key and false only on success. A bad-credentials reply leaves
        /// its previous value.
        /// </summary>
        public bool AccountLocked;
        public bool ShouldValidateAuth;

        #endregion

        #region constructor

        public SpectrumLoginService(string _email, string _password)
            : base(null, null)
        {
            URL = AppContent.Instance.Environment + "login";
            AddParam("email", _email);
            AddParam("password", _password);

            Email = _email;
        }

        #endregion

        #region abstract function implementation

        protected override bool ValidateResponseData(RESTResponseData _data)
        {
            var vo = new SpectrumLoginSRVO();
            if (DeserializeVO(vo, _data, false, true))
            {
                if (HasInvalidMessageKey("email") ||
                    HasInvalidMessageKey("password"))
                {
                    IsValidLogin = false;
                }
                else if (HasInvalidMessageKey("accountLocked"))
                {
                    // Reached only when neither credential key is present. A reply carrying both a
                    // credential key and the lock key therefore reports bad credentials, not a
                    // lock.
                    AccountLocked = true;
                }
                else
                {
                    UUID = vo.UUID;
                    Email = vo.Email;
                    FullName = vo.FullName;
                    IsFullRegistered = vo.IsFullRegistered;
                    AuthTicket = vo.AuthTicket;
                    IsValidLogin = true;
                    AccountLocked = false;
                    ShouldValidateAuth = vo.ShouldValidateAuth;
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
