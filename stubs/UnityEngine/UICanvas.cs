// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
namespace UnityEngine {
    // The root of a UI tree. Draws nothing; keeps its sorting order.
    public class Canvas : Behaviour {
        public int sortingOrder { get; set; }
    }

    // Group-wide alpha and input switch for the UI under it; values are kept as set.
    public class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    // Unity's numbering; only the anchors the game uses.
    public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }

    public enum FontStyle { Normal = 0 }
}
