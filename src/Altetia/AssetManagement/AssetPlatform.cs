/*
 * Groups string constants naming the platforms asset code can target, plus a NOT_IMPLEMENTED
 * value.
 */
namespace Altetia.AssetManagement
{
    public class AssetPlatform
    {
        public const string iOS = "iOS";
        public const string ANDROID = "ANDROID";
        public const string WEBGL = "WEBGL";
        public const string DESKTOP = "DESKTOP";
        public const string NOT_IMPLEMENTED = "NOT_IMPLEMENTED";
    }
}
