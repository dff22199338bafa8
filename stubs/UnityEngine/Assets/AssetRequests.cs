// Stand-in for Unity's ResourceRequest, AssetBundleRequest and AssetBundleCreateRequest.
namespace UnityEngine
{
    /// <summary>
    /// A load whose result is known at once but, as in Unity, is reported done on a later frame.
    /// </summary>
    public class ResourceRequest : AsyncOperation
    {
        private readonly int m_StartFrame = Time.frameCount;
        private readonly Object m_Asset;

        internal ResourceRequest(Object _asset)
        {
            m_Asset = _asset;
        }

        public override bool isDone
        {
            get { return Time.frameCount > m_StartFrame; }
        }

        public override float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        /// <summary>
        /// The loaded asset (null until done, or when nothing was found).
        /// </summary>
        public Object asset
        {
            get { return isDone ? m_Asset : null; }
        }
    }

    public class AssetBundleRequest : ResourceRequest
    {
        internal AssetBundleRequest(Object _asset) : base(_asset)
        {
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly int m_StartFrame = Time.frameCount;
        private readonly AssetBundle m_AssetBundle;

        internal AssetBundleCreateRequest(AssetBundle _assetBundle)
        {
            m_AssetBundle = _assetBundle;
        }

        public override bool isDone
        {
            get { return Time.frameCount > m_StartFrame; }
        }

        public override float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public AssetBundle assetBundle
        {
            get { return isDone ? m_AssetBundle : null; }
        }
    }
}
