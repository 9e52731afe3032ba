/*
 * Stand-in for the nend ad SDK, an ad service that is not rebuilt here: only the types that
 * src/NendUnityPlugin names.
 */
namespace NendUnityPlugin.AD.Video
{
    public class NendAdVideo
    {
        public enum VideoAdCallbackType { }
    }
}

namespace NendUnityPlugin.Common
{
    public enum NendErrorCode { }
}
