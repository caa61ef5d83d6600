// Stand-in for the Umeng analytics SDK: each call prints its name and arguments.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        internal static void Send(string call, params object[] args)
        {
            ConsoleHost.Print("Umeng " + call + "(" + string.Join(", ", args) + ")");
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Send("StartWithAppKeyAndChannelId", appKey, channelId);
        }

        public static void onPause()
        {
            Send("onPause");
        }

        public static void onResume()
        {
            Send("onResume");
        }

        public static void onKillProcess()
        {
            Send("onKillProcess");
        }

        public static void PageBegin(string pageName)
        {
            Send("PageBegin", pageName);
        }

        public static void PageEnd(string pageName)
        {
            Send("PageEnd", pageName);
        }

        public static void Event(string eventId)
        {
            Send("Event", eventId);
        }

        public static void Event(string eventId, string label)
        {
            Send("Event", eventId, label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            // Flattens the attributes into one semicolon-joined key=value string for printing. The
            // SDK sends them as a map.
            Send("Event", eventId, string.Join(";", attributes.Select(p => p.Key + "=" + p.Value)));
        }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level)
        {
            Send("StartLevel", level);
        }

        public static void FinishLevel(string level)
        {
            Send("FinishLevel", level);
        }

        public static void FailLevel(string level)
        {
            Send("FailLevel", level);
        }

        public static void SetUserLevel(int level)
        {
            Send("SetUserLevel", level);
        }
    }
}
