// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
    // Unity's numbering; only the value the game sends.
    public enum Gender { Female = 1 }

    // The analytics service: accepts the game's calls and sends nothing anywhere.
    public static class Analytics {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) { }

        public static void SetUserGender(Gender gender) { }

        public static void SetUserBirthYear(int birthYear) { }
    }
}
