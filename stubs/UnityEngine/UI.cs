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
        float m_MinValue = 0f;
        float m_MaxValue = 1f;
        float m_Value = 0f;

        public float minValue {
            get { return m_MinValue; }
            set { m_MinValue = value; m_Value = Clamp(m_Value); }
        }
        public float maxValue {
            get { return m_MaxValue; }
            set { m_MaxValue = value; m_Value = Clamp(m_Value); }
        }
        // Kept within minValue..maxValue.
        public float value {
            get { return m_Value; }
            set { m_Value = Clamp(value); }
        }

        float Clamp(float v) {
            if (v < m_MinValue) return m_MinValue;
            if (v > m_MaxValue) return m_MaxValue;
            return v;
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
