/*
 * Reads a server time given as milliseconds since the Unix epoch and stores it as UTC DateTime
 * ticks; for example, 0 ms gives 621355968000000000.
 */
using System;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class TimeVO:KAbstractDataVO
    {
        public long Time;

        public TimeVO(){}

        public override void DeserializeProperties()
        {
            double time = Serialization.DeserializeElement<double>("time");
            DateTime servertime = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
            servertime = servertime.AddMilliseconds(time);
            Time = servertime.Ticks;
        }
    }
}
