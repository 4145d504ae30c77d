// A stand-in for the Unity engine's analytics service: nothing is sent, each event is printed as one line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = string.Join(", ", eventData.Select(pair => $"{pair.Key}={pair.Value}"));
            System.Console.WriteLine(data.Length > 0 ? $"{customEventName} {{{data}}}" : customEventName);
            return AnalyticsResult.Ok;
        }
    }
}
