// Stands in for the Unity engine's player loop (not the real engine): the host builds the scene,
// marks prefabs, runs frames and passes on clicks through this class. Unity has no such class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool loading;
        private static Vector3? click;

        // From now on Awake is deferred: the scene is being built.
        public static void BeginLoad()
        {
            loading = true;
        }

        // Awake on every active in-scene behaviour, in creation order; later ones wake at once.
        public static void EndLoad()
        {
            loading = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                Awake(b);
            }
        }

        // The object and its children leave the scene: Find doesn't see them and nothing of theirs runs.
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
        }

        // One frame: the Destroys queued since the last one (as Unity ends the input's frame), pending
        // Starts, Update, FixedUpdate, then the frame's Destroys.
        public static void Step(float deltaTime)
        {
            DestroyQueued();
            Time.deltaTime = deltaTime;
            Input.mouseDown = click.HasValue;
            if (click.HasValue)
            {
                Input.mousePosition = click.Value;
                click = null;
            }
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.awoken && !b.started && Runs(b))
                    {
                        b.started = any = true;
                        Call(b, "Start");
                    }
                }
            }
            foreach (string method in new[] { "Update", "FixedUpdate" })
            {
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    MethodInfo m = Method(b, method);
                    if (m != null && b.started && Runs(b))
                    {
                        Call(b, m, null);
                    }
                }
            }
            DestroyQueued();
            Input.mouseDown = false;
        }

        // What was destroyed since the last frame's end, by the host's input or this frame's scripts.
        private static void DestroyQueued()
        {
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
        }

        // A left click at that point: Input.mousePosition, and GetMouseButtonDown(0) for the next Step.
        public static void Click(Vector3 worldPoint)
        {
            click = worldPoint;
        }

        // Destroys the whole scene and the prefabs.
        public static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            loading = false;
            click = null;
            Input.mouseDown = false;
        }

        // Every scene object, active or not.
        public static IEnumerable<GameObject> AllObjects
        {
            get { return objects.FindAll(InScene); }
        }

        internal static bool InScene(GameObject g)
        {
            for (Transform t = g.transform; (object)t != null; t = t.parentField)
            {
                if (t.gameObject.prefab)
                {
                    return false;
                }
            }
            return !g.destroyed;
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && InScene(b.gameObject);
        }

        private static void Awake(MonoBehaviour b)
        {
            if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy && InScene(b.gameObject))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        // Awake on the not yet woken behaviours of an object that is (now) active in the scene.
        internal static void AwakeTree(GameObject g)
        {
            if (loading || !g.activeInHierarchy || !InScene(g))
            {
                return;
            }
            foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>())
            {
                Awake(b);
            }
        }

        // The most derived method of that name without parameters, of any access, as Unity finds it.
        private static MethodInfo Method(MonoBehaviour b, string name)
        {
            MethodInfo m;
            if (!methods.TryGetValue((b.GetType(), name), out m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(b.GetType(), name)] = m;
            }
            return m;
        }

        private static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b, name);
            if (m != null)
            {
                Call(b, m, null);
            }
        }

        // Like Unity, an exception in a script is logged and the frame goes on.
        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            var g = o as GameObject;
            if (g != null)
            {
                foreach (Transform child in g.transform)
                {
                    DestroyNow(child.gameObject);
                }
                g.transform.SetParent(null, false);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
                behaviours.RemoveAll(b => ReferenceEquals(b.gameObject, g));
                objects.RemoveAll(x => ReferenceEquals(x, g));
                g.destroyed = true;
            }
            else if (o is Component && !(o is Transform))
            {
                var c = (Component)o;
                c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
                behaviours.RemoveAll(x => ReferenceEquals(x, c));
                c.destroyed = true;
            }
        }
    }
}
