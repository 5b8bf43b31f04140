// Stand-in for the Firebase Analytics SDK: LogEvent records each event name in LoggedEvents for the
// host to print; nothing is sent anywhere.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventAppOpen = "app_open";

        /// <summary>
        /// Every event logged so far, oldest first. Tests may Clear it.
        /// </summary>
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogEvent(string name)
        {
            LoggedEvents.Add(name);
        }
    }
}
