// Stand-in for Unity Analytics (UnityEngine.Analytics): CustomEvent records the event and prints it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        // Every event sent, in order, with a copy of its data (for tests).
        public static readonly List<(string name, Dictionary<string, object> data)> Events = new List<(string name, Dictionary<string, object> data)>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            if (data.Count > 10) return AnalyticsResult.TooManyItems; // the service takes at most 10 parameters
            Events.Add((customEventName, data));
            Debug.Log("Analytics. event " + customEventName + " {" + string.Join(", ", data.Select(p => p.Key + ": " + p.Value)) + "}");
            return AnalyticsResult.Ok;
        }

        public static void Reset() { Events.Clear(); }
    }
}
