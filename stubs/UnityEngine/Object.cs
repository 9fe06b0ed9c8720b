// Stand-in for the engine's object model: objects, game objects, components, behaviours and their
// messages, coroutines and invokes. The host drives them through Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string _name;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.name : _name;
            set { if (this is Component c) c.gameObject.name = value; else _name = value; }
        }

        internal static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => _name ?? GetType().Name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // A child object marks its whole root hierarchy to be kept, whereas Unity only warns
            // and keeps nothing when given an object that is not a root.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>Copies the object with its children and its components' fields; references inside
        /// the copied hierarchy point at the copy.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) copy.AwakeAll();
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, layer = source.layer };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            // Copies every instance field, private and non-serialized ones included, whereas Unity
            // copies only serialized fields and leaves the rest at the values the component's
            // constructor gives them.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Object[] array)
            {
                var result = (Object[])array.Clone();
                for (int i = 0; i < result.Length; i++) result[i] = (Object)Remap(result[i], map);
                return result;
            }
            // Any other reference, a List included, is handed over as it is, so the clone shares
            // that collection with the original, whereas Unity gives the clone its own copy of a
            // serialized list and remaps the objects in it.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "New Game Object") : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type type in components) AddComponent(type);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = (Transform)Attach(rect ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        internal bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (activeInHierarchy) AwakeAll();
            else foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true)) mb.StopAllCoroutines();
        }

        internal void AwakeAll()
        {
            foreach (Transform t in transform.GetComponentsInChildren<Transform>())
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awoken) Engine.Awake(mb);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if ((type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type)) && !(transform is RectTransform))
            {
                var rect = new RectTransform();
                transform.MoveTo(rect);
                components[components.IndexOf(transform)] = rect;
                rect.gameObject = this;
                transform = rect;
                if (type == typeof(RectTransform)) return rect;
            }
            var c = Attach((Component)Activator.CreateInstance(type));
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.Awake(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, whereas Unity by default skips components on
            // inactive game objects.
            for (Transform t = transform; t; t = t.parent)
                foreach (T c in t.gameObject.components.OfType<T>()) return c;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Matches the whole name only, whereas Unity reads a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        /// <summary>Calls the method, public or not, with or without the value, on every component.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                if (m == null || !Alive(c)) continue;
                received = true;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine($"SendMessage {methodName} has no receiver on {name}!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string methodName;
        internal float resumeTime;
        internal int resumeFrame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<(string method, float time, float rate)> invokes = new List<(string, float, float)>();

        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine c = StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
            c.methodName = methodName;
            return c;
        }

        /// <summary>Runs the routine up to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { c.done = true; return; }
            c.resumeFrame = Time.frameCount + 1;
            // Any other yielded value, a nested IEnumerator or Coroutine included, waits one frame
            // only, whereas Unity waits for a nested routine to finish.
            c.resumeTime = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Time.frameCount >= c.resumeFrame && Time.time >= c.resumeTime)
                    Step(c);
            coroutines.RemoveAll(c => c.done);
        }

        public void StopCoroutine(string methodName) => Stop(c => c.methodName == methodName);
        public void StopCoroutine(IEnumerator routine) => Stop(c => c.routine == routine);
        public void StopAllCoroutines() => Stop(c => true);

        void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.Where(c => match(c))) c.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        internal void StepInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var (method, time, rate) = invokes[i];
                if (Time.time < time) continue;
                invokes[i] = (method, Math.Max(time + rate, Time.time), rate);
                Engine.FindMethod(GetType(), method).Invoke(this, null);
            }
        }

        public static void print(object message) => Debug.Log(message);
    }
}
