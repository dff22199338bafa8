/*
 * Wraps a single tick count as a long and writes and reads it under the "TICKS" key, so a stored
 * value round-trips exactly.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class TicksVO : KAbstractDataVO
    {
        private long ticks;

        /// <summary>
        /// A plain get and set with no checks, so any long value, including a negative one, is
        /// accepted.
        /// </summary>
        public long Ticks
        {
            get
            {
                return ticks;
            }
            set
            {
                ticks = value;
            }
        }

        public TicksVO(){}

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<long>("TICKS",ticks);
        }

        public override void DeserializeProperties()
        {
            ticks = Serialization.DeserializeElement<long>("TICKS");
        }
    }
}
