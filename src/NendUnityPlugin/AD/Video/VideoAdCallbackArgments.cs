/*
 * Wraps a video-ad callback type in an object that only this assembly can construct.
 */
namespace NendUnityPlugin.AD.Video
{
    public class VideoAdCallbackArgments
    {
        internal NendAdVideo.VideoAdCallbackType videoAdCallbackType;

        internal VideoAdCallbackArgments(NendAdVideo.VideoAdCallbackType type)
        {
            videoAdCallbackType = type;
        }
    }
}
