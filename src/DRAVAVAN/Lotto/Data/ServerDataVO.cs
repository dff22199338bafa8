/*
 * Reads a single ball total from server data. SerializeProperties writes nothing, so the data only
 * flows in.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class ServerDataVO : KAbstractDataVO
    {
        public int BallTotal;
        public ServerDataVO()
        {
        }       

        public override void SerializeProperties()
        {

        }

        public override void DeserializeProperties()
        {
            BallTotal = Serialization.DeserializeElement<int>("BallTotal");
        }
    }
}
