// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and pointer events (UnityEngine.EventSystems).
// Nothing is drawn: a click is `button.onClick.Invoke()`, a press is `OnPointerDown(new PointerEventData(null))`.
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => this.listeners.Add(call);
        public void RemoveListener(UnityAction call) => this.listeners.Remove(call);
        public void RemoveAllListeners() => this.listeners.Clear();

        public void Invoke() {
            foreach (UnityAction call in this.listeners.ToArray()) {
                call();
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = Color.white;

        // Fades at once: nothing is drawn.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.color.a = alpha;
    }

    public sealed class Image : Graphic {
        public Sprite sprite;
    }

    public sealed class Text : Graphic {
        public string text = "";
    }

    public class Selectable : Behaviour {
        public bool interactable = true;
        /// <summary>
        /// In this stub, image is always the Image on the same object and cannot be set; in Unity
        /// it is the target graphic as an Image.
        /// </summary>
        public Image image => this.GetComponent<Image>();
    }

    public sealed class Button : Selectable {
        public sealed class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public sealed class Slider : Selectable { }
}

namespace UnityEngine.EventSystems {
    public sealed class EventSystem : MonoBehaviour { }

    public class PointerEventData {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }
}
