/*
 * Stores one ENCSSO string and writes and reads it under the same "ENCSSO" key, so a saved value
 * reloads unchanged.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class StoredAppsFlyerConversionDataVO : KAbstractDataVO
    {
        public string ENCSSO;

        public StoredAppsFlyerConversionDataVO()
        {
        }
        #region IDataVO implementation

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>("ENCSSO", ENCSSO);
        }
        public override void DeserializeProperties ()
        {
            ENCSSO = Serialization.DeserializeElement<string>("ENCSSO");
        }

        #endregion

    }
}
