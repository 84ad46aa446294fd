// Stands in for Unity's GameObject (not the real engine): a node of the scene tree with a tag,
// an active flag, components (the first is always its RectTransform) and Find over the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool prefab;
        private readonly Transform _transform;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            SceneHost.objects.Add(this);
            // Unity gives a new object a plain Transform; this stub always gives it a
            // RectTransform.
            _transform = new RectTransform();
            Attach(_transform);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfField && (_transform.parentField == null || _transform.parentField.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
            {
                return;
            }
            // Unlike Unity, no OnEnable or OnDisable runs here; turning an object on only wakes
            // behaviours not yet woken.
            activeSelfField = value;
            if (value)
            {
                SceneHost.AwakeTree(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        // Itself first, then its children depth first; inactive objects only when asked.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in _transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            SceneHost.AwakeTree(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                SceneHost.behaviours.Add((MonoBehaviour)c);
            }
        }

        // Calls the method of that name on every MonoBehaviour of this object, like Unity.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                for (Type t = c.GetType(); c is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        x => x.Name == methodName && x.GetParameters().Length <= 1);
                    if (m != null)
                    {
                        received = true;
                        SceneHost.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
                        break;
                    }
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            // The name must match whole; Unity also reads a name with slashes as a path down the
            // tree, which this stub does not.
            return SceneHost.objects.Find(g => g.name == name && g.activeInHierarchy && SceneHost.InScene(g));
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return SceneHost.objects.Find(g => g.tag == tag && g.activeInHierarchy && SceneHost.InScene(g));
        }
    }
}
