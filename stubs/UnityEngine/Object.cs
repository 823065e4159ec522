// Stand-in for the Unity engine: objects, components, transforms and the script lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override string ToString() { return name; }

        /// <summary>Destroys a GameObject at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            // Only a GameObject is queued here, and a Component passed in is ignored, unlike
            // Unity, where Destroy removes that component from its GameObject.
            GameObject go = o as GameObject;
            if (go) Host.toDestroy.Add(go);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        /// <summary>Copies the object, its children and components with their field values.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // A Component given as original leaves src null and fails, unlike Unity, which clones
            // the component's whole GameObject and returns the copied component.
            GameObject src = original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object v = f.GetValue(c) as Object;
                        if (!ReferenceEquals(v, null) && map.ContainsKey(v)) f.SetValue(c, map[v]);
                    }
                }
            }
            if (copy.activeSelf) Host.Activate(copy);
            return copy as T;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.Place(parent, src.transform.localPosition, src.transform.localEulerAngles, src.transform.localScale);
            foreach (Component c in src.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and unserialized ones included, and
                // shares the objects they refer to, unlike Unity, which copies only serialized
                // fields.
                Component n = (Component)c.MemberwiseClone();
                n.go = go;
                n.awoken = n.started = false;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.all.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c)).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; internal set; }
        public string tag = "Untagged";
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            components.Add(new Transform { go = this });
            Host.all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy) return;
            if (value) Host.Activate(this);
            else Host.Deactivate(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy && !Host.building && c is MonoBehaviour) Host.Wake((MonoBehaviour)(object)c);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches, unlike Unity, where a name containing '/' is followed as
            // a path through the hierarchy.
            return Host.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && !g.destroyed);
        }

        public void SendMessage(string method) { SendMessage(method, null); }

        public void SendMessage(string method, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (value == null || !Host.Send(b, method, value)) Host.Send(b, method);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public bool CompareTag(string t) { return go.CompareTag(t); }
        public void SendMessage(string method) { go.SendMessage(method); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(new Host.Routine { owner = this, body = routine });
        }

        public void Invoke(string method, float time)
        {
            Host.routines.Add(new Host.Routine { owner = this, method = method, due = Time.time + time });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>A 2D transform: position, z rotation and scale, relative to the parent.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        internal void Place(Transform p, Vector3 pos, Vector3 angles, Vector3 scale)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            localPosition = pos;
            localEulerAngles = angles;
            localScale = scale;
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position, s = lossyScale, ps = value == null ? Vector3.one : value.lossyScale;
                float a = Angle - (value == null ? 0 : value.Angle);
                Place(value, Vector3.zero, new Vector3(0, 0, a), new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z));
                position = p;
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }
        float Angle { get { return (parent == null ? 0 : parent.Angle) + localEulerAngles.z; } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Vector3 up { get { return TransformDirection(new Vector3(0, 1, 0)); } }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return Rotate(direction, Angle); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + Rotate(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), Angle);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = Rotate(p - position, -Angle);
            return new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        /// <summary>Moves in the transform's own space.</summary>
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are matched by exact name, unlike Unity, where n may be a '/' path
        /// to a deeper child.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
    }
}
