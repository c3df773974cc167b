// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
namespace UnityEngine {
    // The root of a UI tree. Draws nothing; keeps its sorting order.
    public class Canvas : Behaviour {
        public int sortingOrder { get; set; }
    }

    // Group-wide alpha and input switches for the UI under it; values are kept as set.
    public class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public enum TextAnchor {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight
    }

    public enum FontStyle {
        Normal, Bold, Italic, BoldAndItalic
    }
}
