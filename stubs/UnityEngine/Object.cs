// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, coroutines). Only what the game calls; the messages are run by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => this.objectName; set => this.objectName = value; }

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && this.destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => this.name + " (" + this.GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f) => Host.destroyQueue.Add((obj, Time.time + t));
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The flag is set on the root of the target's hierarchy whatever the target is; Unity
            // applies DontDestroyOnLoad only to root objects and warns for any other.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Host.Instantiate(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Instantiate(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Host.Instantiate(original, null, position, rotation);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefabAsset, keepOnLoad;
        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws for a tag that is not defined
        /// in its tag manager.
        /// </summary>
        public string tag = "Untagged";

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => this.active;

        public bool activeInHierarchy => !this.destroyed && this.active &&
            (this.transform.parentTransform == null ? !this.prefabAsset : this.transform.parentTransform.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            this.transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            this.transform.owner = this;
            this.components.Add(this.transform);
            Host.objects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) {
                this.AddComponent(type);
            }
        }

        public void SetActive(bool value) {
            if (this.active == value) {
                return;
            }
            bool was = this.activeInHierarchy;
            this.active = value;
            Host.ActiveChanged(this, was);
        }

        public Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            this.components.Add(component);
            if (component is Behaviour behaviour) {
                Host.behaviours.Add(behaviour);
            }
            if (this.activeInHierarchy) {
                Host.Awaken(component);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));
        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => this.components.OfType<T>().ToArray();

        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in this.components.ToArray()) {
                Host.Call(component, methodName, value);
            }
        }

        /// <summary>
        /// Only the whole name is matched here; Unity also takes a path with '/' separators and
        /// walks the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject => this.owner;
        public Transform transform => this.owner.transform;
        public override string name { get => this.owner.name; set => this.owner.name = value; }
        public string tag { get => this.owner.tag; set => this.owner.tag = value; }
        public T GetComponent<T>() => this.owner.GetComponent<T>();
        public T[] GetComponents<T>() => this.owner.GetComponents<T>();
        public void SendMessage(string methodName, object value = null) => this.owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component {
        internal bool enabledValue = true, awoken, enableCalled, started;

        public bool enabled {
            get => this.enabledValue;
            set {
                if (this.enabledValue == value) {
                    return;
                }
                this.enabledValue = value;
                if (value && this.gameObject.activeInHierarchy) {
                    Host.Awaken(this);
                }
                else if (!value && this.enableCalled) {
                    this.enableCalled = false;
                    Host.Call(this, "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => this.enableCalled && this.gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation(this, methodName, Time.time + time));
    }

    public class Transform : Component, IEnumerable {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position {
            get => this.parentTransform == null ? this.localPosition : this.parentTransform.TransformPoint(this.localPosition);
            set => this.localPosition = this.parentTransform == null ? value : this.parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation {
            get => this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation;
            set => this.localRotation = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => this.rotation.eulerAngles; set => this.rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => this.localRotation.eulerAngles; set => this.localRotation = Quaternion.Euler(value); }
        public Transform root => this.parentTransform == null ? this : this.parentTransform.root;
        public int childCount => this.children.Count;

        public Vector3 TransformPoint(Vector3 point) {
            Vector3 local = this.localPosition + this.localRotation * Vector3.Scale(this.localScale, point);
            return this.parentTransform == null ? local : this.parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 p = Quaternion.Inverse(this.localRotation) *
                ((this.parentTransform == null ? point : this.parentTransform.InverseTransformPoint(point)) - this.localPosition);
            Vector3 s = this.localScale;
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }

        /// <summary>
        /// Only position and rotation are kept when worldPositionStays is true; Unity also changes
        /// localScale to keep the world scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true) {
            Vector3 pos = this.position;
            Quaternion rot = this.rotation;
            bool was = this.gameObject.activeInHierarchy;
            this.parentTransform?.children.Remove(this);
            this.parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) {
                this.position = pos;
                this.rotation = rot;
            }
            Host.ActiveChanged(this.gameObject, was);
        }

        public Transform Find(string path) {
            Transform found = this;
            foreach (string part in path.Split('/')) {
                found = found?.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }

        public Transform GetChild(int index) => this.children[index];
        public int GetSiblingIndex() => this.parentTransform?.children.IndexOf(this) ?? 0;

        public void SetAsLastSibling() {
            if (this.parentTransform != null) {
                this.parentTransform.children.Remove(this);
                this.parentTransform.children.Add(this);
            }
        }

        public void LookAt(Vector3 worldPosition) {
            if (worldPosition != this.position) {
                this.rotation = Quaternion.LookRotation(worldPosition - this.position);
            }
        }

        public void LookAt(Transform target) => this.LookAt(target.position);
        public IEnumerator GetEnumerator() => this.children.ToList().GetEnumerator();
    }

    // Anchors are taken as a point at the parent's centre, so the rect is offsetMax - offsetMin around the pivot.
    public sealed class RectTransform : Transform {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin, offsetMax;

        public Vector2 sizeDelta {
            get => this.offsetMax - this.offsetMin;
            set {
                Vector2 centre = (this.offsetMin + this.offsetMax) / 2f;
                this.offsetMin = centre - value / 2f;
                this.offsetMax = centre + value / 2f;
            }
        }

        public Rect rect => new Rect(-this.pivot.x * this.sizeDelta.x, -this.pivot.y * this.sizeDelta.y, this.sizeDelta.x, this.sizeDelta.y);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        /// <summary>
        /// The type is ignored in this stub, so AddComponent adds no required component, unlike
        /// Unity, which adds it.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
