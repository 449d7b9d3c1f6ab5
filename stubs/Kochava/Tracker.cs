// Stand-in for the Kochava tracker SDK: it keeps its configuration and logs Initialize.
using UnityEngine;

namespace Kochava
{
    public enum DebugLogLevel
    {
        info
    }

    public static class Tracker
    {
        public static class Config
        {
            public static string AppGuid { get; private set; }
            public static DebugLogLevel LogLevel { get; private set; }
            public static bool RetrieveAttribution { get; private set; }

            public static void SetAppGuid(string appGuid) => AppGuid = appGuid;

            public static void SetLogLevel(DebugLogLevel logLevel) => LogLevel = logLevel;

            public static void SetRetrieveAttribution(bool retrieveAttribution) => RetrieveAttribution = retrieveAttribution;
        }

        /// <summary>
        /// Only logs; the real tracker starts reporting to Kochava.
        /// </summary>
        public static void Initialize() => Debug.Log("Kochava: initialized for " + Config.AppGuid);
    }
}
