/*
 * Stand-in for the Unity engine: objects, game objects, components and behaviours, with the rules the
 * scripts rely on (a destroyed object equals null, Instantiate copies a whole object, messages by name).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        [NonSerialized] internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        /// <summary>
        /// Unlike Unity, which also accepts a component and destroys at the end of the frame, this
        /// stub destroys at once, and a component argument fails the cast to GameObject.
        /// </summary>
        public static void Destroy(Object target)
        {
            GameObject go = (GameObject)target;
            if (go.activeInHierarchy) Engine.Activate(go, false);
            go.active = false;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in Engine.Tree(go)) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); Engine.objects.Remove(g); }
        }

        // Copies the original's object with its children and components; references to the original's own
        // parts point at the copy's, [Serializable] plain classes and arrays are copied, the rest is shared.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored here, unlike Unity, which applies it to the copy.
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>();
            var pairs = new List<Component[]>();
            GameObject copy = Clone(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], pair[0].GetType(), map);
            copy.transform.position = position;
            if (copy.active) Engine.Activate(copy, true);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.parent = parent;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
                map[c] = cc;
                pairs.Add(new[] { c, cc });
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is Object || type.IsValueType || type.Assembly == typeof(object).Assembly || !type.IsDefined(typeof(SerializableAttribute), false))
                return value;
            object plain = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, plain, type, map);
            return plain;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, value);
        }

        internal Component Attach(Component c) { c.gameObject = this; components.Add(c); return c; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>())
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            return Attach((Component)Activator.CreateInstance(type));
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public string name; public int frame; public float time; public bool done; }
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void print(object message) { Debug.Log(message); }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            return methods[(type, name)] = m;
        }

        internal object Send(string message)
        {
            MethodInfo m = Method(GetType(), message);
            return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Returns nothing here, unlike Unity, whose StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(string methodName) { Run((IEnumerator)Send(methodName), methodName); }
        public void StartCoroutine(IEnumerator routine) { Run(routine, null); }

        public void StopCoroutine(string methodName)
        {
            foreach (Routine r in routines.Where(r => r.name == methodName)) r.done = true;
            routines.RemoveAll(r => r.done);
        }

        internal void StopAllCoroutines() { routines.ForEach(r => r.done = true); routines.Clear(); }

        void Run(IEnumerator body, string name)
        {
            var r = new Routine { body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        // Runs the routine to its next yield: null waits a frame, WaitForSeconds that much game time.
        void Step(Routine r)
        {
            if (!r.body.MoveNext()) { r.done = true; routines.Remove(r); return; }
            r.frame = Engine.frameCount + 1;
            // Any other yielded value, such as a nested IEnumerator, waits only one frame here,
            // while Unity waits for it to finish.
            r.time = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal void StepCoroutines()
        {
            foreach (Routine r in routines.ToArray())
                if (!r.done && Engine.frameCount >= r.frame && Time.time >= r.time - 1e-4f) Step(r);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentField;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// World position is the parent's position plus the local one, ignoring the parent's scale
        /// and rotation, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.position + localPosition; }
            set { localPosition = parentField == null ? value : value - parentField.position; }
        }

        // Unlike Unity, setting the parent keeps the local position.
        public Transform parent
        {
            get { return parentField; }
            set
            {
                if (parentField != null) parentField.children.Remove(this);
                parentField = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The limits are dropped here, while Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
