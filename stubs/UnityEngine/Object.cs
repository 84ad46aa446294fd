// Stands in for Unity's UnityEngine.Object (not the real engine): names, Unity's null check for
// destroyed objects, Instantiate (a deep copy with references inside the original remapped) and
// Destroy (at the end of the frame) / DestroyImmediate (at once).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Unity's ToString adds the type in parentheses after the name; this stub returns the
            // name alone.
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Copy(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                // A Transform queued here is later skipped without a word, where Unity logs an
                // error for destroying a Transform.
                SceneHost.destroyQueue.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                SceneHost.DestroyNow(obj);
            }
        }

        private static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            // A null original ends in a NullReferenceException here, where Unity throws an
            // ArgumentException.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clones = new List<Component>();
            GameObject copy = CopyTree(source, map, clones);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (Component c in clones)
            {
                Remap(c, map);
            }
            SceneHost.AwakeTree(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> clones)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelfField = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            to.sizeDelta = from.sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every instance field, private and unserialized ones too,
                // and runs no constructor or field initializer; Unity's Instantiate carries over
                // serialized fields only.
                var clone = (Component)MemberwiseCloneMethod.Invoke(c, null);
                clone.gameObject = copy;
                clone.awoken = false;
                clone.started = false;
                copy.Attach(clone);
                map[c] = clone;
                clones.Add(clone);
            }
            foreach (Transform child in source.transform)
            {
                CopyTree(child.gameObject, map, clones).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // Fields that point inside the original now point at the copy's counterparts; lists and arrays
        // become the copy's own; a UnityEvent starts empty (runtime listeners are not copied).
        private static void Remap(Component clone, Dictionary<object, object> map)
        {
            for (Type t = clone.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(clone);
                    if (value == null)
                    {
                        continue;
                    }
                    if (value is UnityEvent)
                    {
                        f.SetValue(clone, Activator.CreateInstance(value.GetType()));
                    }
                    else if (value is Object)
                    {
                        object mapped;
                        if (map.TryGetValue(value, out mapped))
                        {
                            f.SetValue(clone, mapped);
                        }
                    }
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object mapped;
                            if (copy.GetValue(i) is Object && map.TryGetValue(copy.GetValue(i), out mapped))
                            {
                                copy.SetValue(mapped, i);
                            }
                        }
                        f.SetValue(clone, copy);
                    }
                    else if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in (IList)value)
                        {
                            object mapped;
                            copy.Add(item is Object && map.TryGetValue(item, out mapped) ? mapped : item);
                        }
                        f.SetValue(clone, copy);
                    }
                }
            }
        }
    }
}
