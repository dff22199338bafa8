/*
 * Reads a login reply with the same fields and keys as MiniRegLoginSRVO, also built on
 * BaseServerDataVO's Status string.
 */
using System;
using Altetia.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class SpectrumLoginSRVO : BaseServerDataVO {
        public string UUID;
        public string Email;
        public string FullName;

        public bool IsFullRegistered;
        public string AuthTicket;
        public bool ShouldValidateAuth;

        public override void DeserializeProperties() {
            base.DeserializeProperties();

            // Fields are read only when Status is exactly "ok". Otherwise all six keep their
            // defaults, null or false, so callers must check Status before using them.
            if (Status == "ok") {
                UUID = Serialization.DeserializeElement<string>("uuid");

                Email = Serialization.DeserializeElement<string>("email");

                FullName = Serialization.DeserializeElement<string>("fullName");

                IsFullRegistered = Serialization.DeserializeElement<bool>("fullRegister");
                
                AuthTicket = Serialization.DeserializeElement<string>("authTicket");

                ShouldValidateAuth = Serialization.DeserializeElement<bool>("validateAuth");
            }
        }
    }
}
