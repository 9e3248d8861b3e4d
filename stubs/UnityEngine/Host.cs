// Stand-in for the Unity player loop: the host side that a run, the example or a test drives (not a Unity API).
// It keeps the world, sends the messages, runs frames, invokes, coroutines, destroys, scene loads and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Host {
        internal sealed class Invocation {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float due;

            internal Invocation(MonoBehaviour owner, string method, float due) {
                this.owner = owner;
                this.method = method;
                this.due = due;
            }
        }

        private const float Epsilon = 1e-4f;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static string pendingScene;

        // Seconds that one frame lasts in unscaled time.
        public static float frameTime = 0.02f;
        // What builds each scene's objects when SceneManager.LoadScene makes it active.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        // Exceptions thrown by messages, which the engine logs and goes on.
        public static readonly List<Exception> errors = new List<Exception>();

        public static void Reset() {
            foreach (GameObject go in objects) {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            errors.Clear();
            pendingScene = null;
            SceneManager.activeScene = "";
            Time.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
            AudioListener.volume = 1f;
            PlayerPrefs.DeleteAll();
            Resources.assets.Clear();
            Social.reported.Clear();
            Debug.messages.Clear();
        }

        // A GameObject that lives outside the scene, as a prefab asset does: no messages and not found by Find.
        public static GameObject Prefab(string name, params Type[] components) {
            GameObject go = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
            go.prefabAsset = true;
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
                go.AddComponent(type);
            }
            return go;
        }

        public static void Run(float seconds) {
            for (float t = 0f; t < seconds - Epsilon; t += frameTime) {
                Frame();
            }
        }

        public static void Frames(int count) {
            for (int i = 0; i < count; i++) {
                Frame();
            }
        }

        public static void Frame() {
            LoadPendingScene();
            // Every frame advances time by the same frameTime, whereas in Unity the frame length
            // follows the real time each frame took.
            Time.Advance(frameTime);
            Time.inFrame = true;
            foreach (Behaviour b in Live()) {
                if (!b.started && b.isActiveAndEnabled) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here whenever timeScale is above zero. Unity
            // runs it on its own fixed timestep, so zero or several times in one frame.
            if (Time.timeScale > 0f) {
                Send("FixedUpdate");
            }
            Send("Update");
            foreach (Invocation invocation in invokes.ToArray()) {
                if (invocation.due > Time.time + Epsilon) {
                    continue;
                }
                invokes.Remove(invocation);
                if (invocation.owner) {
                    Call(invocation.owner, invocation.method);
                }
            }
            Resume(c => c.wait == null ? c.frame < Time.frameCount
                : c.wait is WaitForSeconds ? c.until <= Time.time + Epsilon
                : c.wait is WaitForSecondsRealtime ? c.until <= Time.unscaledTime + Epsilon
                : c.wait is Coroutine other ? other.done : !(c.wait is WaitForEndOfFrame) && c.frame < Time.frameCount);
            Send("LateUpdate");
            Resume(c => c.wait is WaitForEndOfFrame && c.frame <= Time.frameCount);
            foreach ((Object obj, float time) entry in destroyQueue.ToArray()) {
                if (entry.time <= Time.time + Epsilon) {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.obj);
                }
            }
            LoadPendingScene();
            Time.inFrame = false;
        }

        // A load asked for inside a frame happens at its end; one asked for between frames, before the next frame's messages.
        private static void LoadPendingScene() {
            if (pendingScene != null) {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.Where(g => g.transform.parentTransform == null && !g.keepOnLoad && !g.prefabAsset).ToArray()) {
                    DestroyNow(go);
                }
                SceneManager.activeScene = scene;
                if (scenes.TryGetValue(scene, out Action build)) {
                    build();
                }
            }
        }

        private static Behaviour[] Live() => behaviours.Where(b => !b.destroyed).ToArray();

        private static void Send(string message) {
            foreach (Behaviour b in Live()) {
                if (b.started && b.isActiveAndEnabled) {
                    Call(b, message);
                }
            }
        }

        // Calls a message by name on the class or its bases, whatever its visibility, as the engine does.
        internal static void Call(Component target, string message, object value = null) {
            if (target.destroyed) {
                return;
            }
            MethodInfo method = Find(target.GetType(), message, value == null ? 0 : 1) ?? Find(target.GetType(), message, value == null ? 1 : 0);
            if (method == null) {
                return;
            }
            try {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine && target is MonoBehaviour mono) {
                    StartCoroutine(mono, routine);
                }
            }
            catch (TargetInvocationException e) {
                errors.Add(e.InnerException);
                Console.Error.WriteLine(target.name + "." + message + ": " + e.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string name, int parameters) {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo found)) {
                for (Type t = type; found == null && t != typeof(Object); t = t.BaseType) {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        internal static void Awaken(Component component) {
            if (component is Behaviour b && !b.destroyed && b.gameObject.activeInHierarchy) {
                if (!b.awoken) {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabledValue && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy) {
                    b.enableCalled = true;
                    Call(b, "OnEnable");
                }
            }
        }

        private static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        internal static void ActiveChanged(GameObject go, bool was) {
            if (go.activeInHierarchy == was) {
                return;
            }
            foreach (GameObject g in Tree(go)) {
                foreach (Component c in g.components.ToArray()) {
                    if (!was) {
                        Awaken(c);
                    }
                    else if (c is Behaviour b && b.enableCalled) {
                        b.enableCalled = false;
                        Call(b, "OnDisable");
                    }
                }
                if (was) {
                    coroutines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, g));
                }
            }
        }

        internal static void DestroyNow(Object obj) {
            if (!obj) {
                return;
            }
            GameObject go = obj as GameObject;
            Component[] doomed = go == null ? new[] { (Component)obj } : Tree(go).Reverse().SelectMany(g => g.components).ToArray();
            if (go != null) {
                go.SetActive(false);
            }
            // Every OnDestroy runs while the object's other components can still be reached, as in Unity.
            foreach (Behaviour b in doomed.OfType<Behaviour>()) {
                if (b.enableCalled) {
                    b.enableCalled = false;
                    Call(b, "OnDisable");
                }
                if (b.awoken) {
                    Call(b, "OnDestroy");
                }
            }
            foreach (Component component in doomed) {
                component.destroyed = true;
                behaviours.Remove(component as Behaviour);
                coroutines.RemoveAll(c => ReferenceEquals(c.owner, component));
                invokes.RemoveAll(i => ReferenceEquals(i.owner, component));
                component.gameObject.components.Remove(component);
                if (component is Transform t) {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                    t.parentTransform?.children.Remove(t);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine) {
            coroutines.Remove(coroutine);
            if (!coroutine.routine.MoveNext()) {
                coroutine.done = true;
                return;
            }
            object wait = coroutine.routine.Current;
            coroutine.wait = wait is IEnumerator nested ? StartCoroutine(coroutine.owner, nested) : wait;
            coroutine.frame = wait is WaitForEndOfFrame && Time.inFrame ? Time.frameCount : Time.frameCount + (wait == null ? 0 : 1);
            coroutine.until = wait is WaitForSeconds s ? Time.time + s.seconds
                : wait is WaitForSecondsRealtime r ? Time.unscaledTime + r.seconds : 0f;
            coroutines.Add(coroutine);
        }

        private static void Resume(Func<Coroutine, bool> due) {
            foreach (Coroutine coroutine in coroutines.Where(due).ToArray()) {
                if (coroutines.Contains(coroutine) && coroutine.owner) {
                    try {
                        Step(coroutine);
                    }
                    catch (Exception e) {
                        errors.Add(e);
                        Console.Error.WriteLine(coroutine.owner.name + " coroutine: " + e);
                    }
                }
            }
        }

        // Copies the object, its children and its components' serialized fields; references inside the copy point into the copy.
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Clone(source, map);
            copy.active = false;
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray()) {
                if (pair.Key is Component from && !(from is Transform)) {
                    CopyFields(from, pair.Value, from.GetType(), map);
                    if (from is Behaviour b) {
                        ((Behaviour)pair.Value).enabledValue = b.enabledValue;
                    }
                }
            }
            if (parent != null) {
                copy.transform.SetParent(parent, false);
            }
            copy.transform.position = position ?? copy.transform.position;
            copy.transform.rotation = rotation ?? copy.transform.rotation;
            copy.SetActive(source.active);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<object, object> map) {
            bool rect = source.transform is RectTransform;
            GameObject copy = new GameObject(source.name, rect ? new[] { typeof(RectTransform) } : new Type[0]) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (rect) {
                RectTransform from = (RectTransform)source.transform, to = (RectTransform)t;
                to.pivot = from.pivot;
                to.offsetMin = from.offsetMin;
                to.offsetMax = from.offsetMax;
            }
            foreach (Component component in source.components.Where(c => !(c is Transform))) {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.owner = copy;
                copy.components.Add(clone);
                if (clone is Behaviour b) {
                    behaviours.Add(b);
                }
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children) {
                GameObject childCopy = Clone(child.gameObject, map);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map) {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType)) {
                        object value = Copy(f.GetValue(from), map);
                        if (value != Skip) {
                            f.SetValue(to, value);
                        }
                    }
                }
            }
        }

        private static readonly object Skip = new object();

        private static object Copy(object value, Dictionary<object, object> map) {
            // Structs come back as one boxed copy, so lists and objects inside them stay shared
            // with the original and their object references are not remapped into the clone, while
            // Unity copies serialized struct fields one by one. A null list, array or
            // serializable-class field also stays null here, while Unity's serializer gives it a
            // new empty instance.
            if (value == null || value is string || value.GetType().IsValueType) {
                return value;
            }
            if (value is Object asset) {
                return map.TryGetValue(asset, out object inside) ? inside : asset;
            }
            if (value is Array array) {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) {
                    copy.SetValue(Copy(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) {
                    list.Add(Copy(item, map));
                }
                return list;
            }
            if (!type.IsSerializable) {
                return Skip;
            }
            object plain = Activator.CreateInstance(type, true);
            CopyFields(value, plain, type, map);
            return plain;
        }
    }
}
