/*
 * Reads launch configuration: per-platform minimum, recommended and cache-wipe app versions, the
 * encryption flags, the cache-clear bundle lists and an aggregate libraries record. After reading,
 * it copies either the iOS or the Android version strings into the platform-neutral MinAppVersion,
 * RecAppVersion and WipeCacheAppVersion fields, chosen by the running platform.
 */
using UnityEngine;

using Altetia.Data;
using Altetia.AssetManagement;

namespace DRAVAVAN.Lotto.Data
{
    public class LaunchVO : KAbstractDataVO
    {
        public string MinAppVersion;
        public string RecAppVersion;
        public string WipeCacheAppVersion;
        public string MinAppVersioniOS;
        public string RecAppVersioniOS;
        public string WipeCacheAppVersioniOS;
        public string MinAppVersionAndroid;
        public string RecAppVersionAndroid;
        public string WipeCacheAppVersionAndroid;
        public bool RequestEncryption;
        public bool ResponseEncryption;
        public string CacheClearMainBundles;
        public string CacheClearPathBundles;
        public AggregateLibrariesVO AggregateLibrariesVO;        

        public LaunchVO()
        {
        }

        public override void DeserializeProperties()
        {
            MinAppVersioniOS = Serialization.DeserializeElement<string>("MinAppVersioniOS");
            RecAppVersioniOS = Serialization.DeserializeElement<string>("RecAppVersioniOS");
            WipeCacheAppVersioniOS = Serialization.DeserializeElement<string>("WipeCacheAppVersioniOS");
            MinAppVersionAndroid = Serialization.DeserializeElement<string>("MinAppVersionAndroid");
            RecAppVersionAndroid = Serialization.DeserializeElement<string>("RecAppVersionAndroid");
            WipeCacheAppVersionAndroid = Serialization.DeserializeElement<string>("WipeCacheAppVersionAndroid");
            RequestEncryption = Serialization.DeserializeElement<bool>("RequestEncryption");
            // Read from the key "response.encryption", a dotted name unlike the neighboring keys.
            ResponseEncryption = Serialization.DeserializeElement<bool>("response.encryption");
            // The key embeds the current asset platform and a fixed "_2.2" suffix. For example, if
            // the platform value printed as iOS, the key would be "CacheClearMainBundles_iOS_2.2";
            // the two lines below build their keys the same way.
            CacheClearMainBundles = Serialization.DeserializeElement<string>("CacheClearMainBundles_"+AssetManager.Instance.CurrentAssetPlatform+"_2.2");
            CacheClearPathBundles = Serialization.DeserializeElement<string>("CacheClearPathBundles_"+AssetManager.Instance.CurrentAssetPlatform+"_2.2");
            AggregateLibrariesVO = Serialization.DeserializeElementVO<AggregateLibrariesVO>("AggLibVO_"+AssetManager.Instance.CurrentAssetPlatform+"_2.2");

            // The neutral fields are filled only here, from the platform-specific values read
            // above, so this block must run after those reads.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                MinAppVersion = MinAppVersioniOS;
                RecAppVersion = RecAppVersioniOS;
                WipeCacheAppVersion = WipeCacheAppVersioniOS;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                MinAppVersion = MinAppVersionAndroid;
                RecAppVersion = RecAppVersionAndroid;
                WipeCacheAppVersion = WipeCacheAppVersionAndroid;
            }
            else
            {
                // Any platform other than the iPhone player or Android, such as the editor or a
                // desktop build, falls back to the Android values.
                MinAppVersion = MinAppVersionAndroid;
                RecAppVersion = RecAppVersionAndroid;
                WipeCacheAppVersion = WipeCacheAppVersionAndroid;
            }
        }
    }
}
