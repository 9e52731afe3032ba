/*
 * Filters plugin log messages by severity and forwards them to Unity's console. The four internal
 * shorthand methods each tag a message with a level and pass it to one shared filter. The filter
 * compares that level with a single static threshold, which can be set through a write-only
 * property. Debug and Info print as plain logs, Warn as warnings and Error as errors.
 */
using UnityEngine;

namespace NendUnityPlugin.Common
{
    public class NendAdLogger
    {
        public enum NendAdLogLevel
        {
            Debug = 0,
            Info = 1,
            Warn = 2,
            Error = 3,
            None = int.MaxValue
        };

        /// <summary>
        /// Defaults to None, whose int.MaxValue is above every real level, so nothing prints until
        /// a lower threshold is set.
        /// </summary>
        private static NendAdLogLevel s_LogLevel = NendAdLogLevel.None;

        public static NendAdLogLevel LogLevel { set => s_LogLevel = value; }

        internal static void D(string format, params object[] args)
        {
            Log(NendAdLogLevel.Debug, format, args);
        }

        internal static void I(string format, params object[] args)
        {
            Log(NendAdLogLevel.Info, format, args);
        }

        internal static void W(string format, params object[] args)
        {
            Log(NendAdLogLevel.Warn, format, args);
        }

        internal static void E(string format, params object[] args)
        {
            Log(NendAdLogLevel.Error, format, args);
        }

        private static void Log(NendAdLogLevel level, string format, params object[] args)
        {
            if (level >= s_LogLevel)
            {
                switch (level)
                {
                    case NendAdLogLevel.Debug:
                    case NendAdLogLevel.Info:
                        Debug.LogFormat(format, args);
                        break;
                    case NendAdLogLevel.Warn:
                        Debug.LogWarningFormat(format, args);
                        break;
                    case NendAdLogLevel.Error:
                        Debug.LogErrorFormat(format, args);
                        break;
                }
            }
        }
    }
}
