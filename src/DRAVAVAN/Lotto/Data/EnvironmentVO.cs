using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// The server base URL saved on the device, which overrides the one the build starts with.
    /// </summary>
    public class EnvironmentVO : KAbstractDataVO
    {
        public string Environment;

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>("Environment", Environment);
        }

        public override void DeserializeProperties()
        {
            Environment = Serialization.DeserializeElement<string>("Environment");
        }
    }
}
