// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    // Something the UI would draw. Keeps its colour; draws nothing.
    public class Graphic : UIBehaviour {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Text : Graphic {
        string m_Text = "";

        // Like Unity, null reads back as the empty string.
        public virtual string text {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
        public int fontSize { get; set; } = 14;
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
    }

    public class Image : Graphic {
    }

    // A UI control that can be selected and switched off.
    public class Selectable : UIBehaviour {
        bool m_Interactable = true;
        Image m_Image;

        public bool interactable {
            get { return m_Interactable; }
            set {
                if (m_Interactable == value) return;
                m_Interactable = value;
                // As in Unity, a control that stops being interactable loses the selection.
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                    EventSystem.current.SetSelectedGameObject(null);
            }
        }

        // The control's target image; when none was set, the Image on the same object (Unity finds it on Awake).
        public Image image {
            get {
                if (m_Image == null) m_Image = GetComponent<Image>();
                return m_Image;
            }
            set { m_Image = value; }
        }
    }

    public class Button : Selectable {
    }

    public class Slider : Selectable {
        float m_Value;

        // Kept within Unity's default range, 0..1.
        public float value {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    // Scales the canvas for the screen in Unity; here it only keeps its settings.
    public class CanvasScaler : UIBehaviour {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public float dynamicPixelsPerUnit { get; set; } = 1f;
    }

    // Lets pointer input reach the canvas's controls; the engine raises no pointer events, so only enabled matters.
    public class GraphicRaycaster : UIBehaviour {
    }
}
