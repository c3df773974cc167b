// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public class UIBehaviour : MonoBehaviour {
    }

    // Keeps the selected UI object. The engine raises no pointer events itself: tests call the handlers.
    public class EventSystem : UIBehaviour {
        // Enabled event systems, the current one first.
        static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        static EventSystem() {
            Engine.Resetting += () => s_Systems.Clear();
        }

        GameObject m_CurrentSelected;

        // The most recently enabled event system, or the one a host set.
        public static EventSystem current {
            get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
            set {
                int i = s_Systems.IndexOf(value);
                if (i >= 0) {
                    s_Systems.RemoveAt(i);
                    s_Systems.Insert(0, value);
                }
            }
        }

        public GameObject currentSelectedGameObject {
            get { return m_CurrentSelected; }
        }

        public void SetSelectedGameObject(GameObject selected) {
            m_CurrentSelected = selected;
        }

        protected virtual void OnEnable() {
            s_Systems.Remove(this);
            s_Systems.Insert(0, this);
        }

        protected virtual void OnDisable() {
            s_Systems.Remove(this);
        }
    }

    // Carries nothing: the game's handlers do not read it.
    public class PointerEventData {
    }

    public interface IEventSystemHandler {
    }

    public interface IPointerDownHandler : IEventSystemHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler {
        void OnPointerUp(PointerEventData eventData);
    }
}
