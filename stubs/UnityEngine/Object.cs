// Stands in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>Copies a prefab or scene object into the scene, with copies of its components and children;
        /// fields that pointed inside the original point inside the copy.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object m))
                        {
                            f.SetValue(o, m);
                        }
                    }
                }
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        /// <summary>A new object stands in the scene; Engine.Prefab takes it out as an asset.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This stub only sets the flag and sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub does not call Awake on the new component; the next engine frame does. Unity
        /// calls Awake at once when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>The object's own components first, then its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public void SendMessage(string methodName, SendMessageOptions options) => Message(methodName);

        /// <summary>Calls the message on each of the object's scripts.</summary>
        internal void Message(string methodName, params object[] args) => components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, methodName, args));

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var g = (GameObject)Clone();
            map[this] = g;
            g.components = new List<Component>();
            foreach (Component c in components)
            {
                var k = (Component)c.Clone();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
                if (k is Behaviour b)
                {
                    b.awoken = b.started = false;
                }
            }
            g.transform = (Transform)map[transform];
            g.transform.children = new List<Transform>();
            g.transform.parentTransform = null;
            g.transform.parent = parent;
            Engine.objects.Add(g);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(g.transform, map);
            }
            return g;
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
            transform.children.ToList().ForEach(c => c.gameObject.Kill());
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// In this stub the position is a plain field, so children do not move with their parent.
        /// In Unity, position is in world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    /// <summary>A component that gets the engine's messages (Awake, Start, Update, ...) by name.</summary>
    public class Behaviour : Component
    {
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Invoking(methodName, time));

        IEnumerator Invoking(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }
}
