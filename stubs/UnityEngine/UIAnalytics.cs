// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
    public enum Gender {
        Male, Female, Unknown
    }

    public enum AnalyticsResult {
        Ok
    }

    // The analytics service: accepts the game's calls and sends nothing anywhere.
    public static class Analytics {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserGender(Gender gender) {
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear) {
            return AnalyticsResult.Ok;
        }
    }
}
