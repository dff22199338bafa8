/*
 * Holds platform, app version, device model and operating system strings and writes them under
 * camel-case keys. It has no DeserializeProperties override, so the data only flows out.
 */
using System;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class WebviewAppStatsVO : KAbstractDataVO
    {
        public string Platform;
        public string AppVersion;
        public string DeviceModel;
        public string OperatingSystem;

        public WebviewAppStatsVO(){}

        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>("platform", Platform);
            Serialization.SerializeElement<string>("appVersion", AppVersion);
            Serialization.SerializeElement<string>("deviceModel", DeviceModel);
            Serialization.SerializeElement<string>("operatingSystem", OperatingSystem);
        }
    }
}
