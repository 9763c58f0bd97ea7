// Stand-in for Unity's Object (not the engine): names, destroyed-as-null, Instantiate, Destroy, finding objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        [SerializeField] private string m_Name = "";
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool destroyQueued;

        public string name
        {
            get => this is Component c ? c.gameObject.name : m_Name;
            set
            {
                if (this is Component c)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => exists != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return Copy(original, null, false, Vector3.zero);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent, false, Vector3.zero);
        }

        /// <summary>
        /// rotation is ignored here and in the next overload, while Unity gives the clone this
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, null, true, position);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Copy(original, parent, true, position);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj == null || obj.destroyQueued)
            {
                return;
            }
            obj.destroyQueued = true;
            Host.QueueDestroy(obj, Time.time + t);
        }

        /// <summary>
        /// Unity refuses to destroy assets here unless allowDestroyingAssets is passed, but this
        /// stub destroys any object.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                obj.DestroyNow();
            }
        }

        /// <summary>
        /// Unity logs a warning when the target is not on a root object, but this stub walks up
        /// silently and moves the root into the DontDestroy scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            Transform root = go.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject.MoveToScene(SceneData.DontDestroy);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Host.LiveObjects())
            {
                if (go is T t)
                {
                    found.Add(t);
                }
                found.AddRange(go.components.OfType<T>().Where(c => !c.destroyed));
            }
            return found.ToArray();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>
        /// Copies what Unity serializes; references into the copied hierarchy point at the copies.
        /// </summary>
        private static T Copy<T>(T original, Transform parent, bool atPosition, Vector3 position) where T : Object
        {
            // A memberwise clone shares arrays and lists with the original and keeps its name.
            // Unity instead copies serialized data deeply and appends "(Clone)" to the name.
            if (original is ScriptableObject)
            {
                return (T)original.MemberwiseClone();
            }
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = source.CloneTree(map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, pair.Value, map, from is MonoBehaviour);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (parent == null)
            {
                copy.MoveToScene(SceneData.Active);
            }
            if (atPosition)
            {
                copy.transform.position = position;
            }
            copy.ActivateTree();
            return (T)map[original];
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map, bool serializedOnly)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !IsSerializable(f.FieldType))
                    {
                        continue;
                    }
                    if ((serializedOnly || !engineType) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && !t.IsGenericType) || (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                // A null field stays null in the copy here, while Unity's serializer keeps no null
                // for fields of serializable custom classes and gives the copy a new instance.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string:
                    return value;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list:
                    IList newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(CopyValue(item, map));
                    }
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType)
            {
                return value;
            }
            object copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, map, true);
            return copy;
        }
    }
}
