/*
 * Carries an ad error's code and its message as standard event arguments.
 */
using System;

namespace NendUnityPlugin.Common
{
    public class NendAdErrorEventArgs : EventArgs
    {
        public NendErrorCode ErrorCode { get; set; }

        public string Message { get; set; }
    }
}
