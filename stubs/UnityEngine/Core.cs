// Stand-in for Unity's object model: UnityEngine.Object, GameObject, Component, MonoBehaviour,
// Transform and RectTransform, with Unity's null checks, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && this == null;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Player.Destroy(obj);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

        /// <summary>
        /// The instantiateInWorldSpace argument is ignored: Clone always parents with
        /// worldPositionStays false. In Unity, passing true keeps the copy's world position.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => (T)Clone(original, parent);

        // Copies the whole hierarchy with its components; references inside it point at the copies.
        static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>().ToList()) Remap(component, map);
            copy.transform.parentField = null;
            if (parent != null) copy.transform.SetParent(parent, false);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.SetActive(source.activeSelf);
            map[source] = go;
            go.components.Clear();
            foreach (var component in source.components)
            {
                // MemberwiseClone copies every field, private and unserialized ones included;
                // Unity's Instantiate copies only serialized fields.
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = go;
                go.components.Add(copy);
                map[component] = copy;
                Player.Register(copy);
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, map);
            return go;
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            object Map(object o) => o is Object u && map.TryGetValue(u, out var m) ? m : o;
            for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    var elementType = field.FieldType.IsArray ? field.FieldType.GetElementType()
                        : field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : null;
                    // Each copied component gets new, empty events, so no listener carries over;
                    // Unity keeps the persistent listeners set in the editor and points them at
                    // the copies.
                    if (value is Events.UnityEventBase)
                        field.SetValue(component, Activator.CreateInstance(value.GetType()));
                    else if (value is Object)
                        field.SetValue(component, Map(value));
                    else if (value is IList list && elementType != null && typeof(Object).IsAssignableFrom(elementType))
                    {
                        var copy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType());
                        for (int i = 0; i < list.Count; i++)
                            if (copy.Count > i) copy[i] = Map(list[i]); else copy.Add(Map(list[i]));
                        field.SetValue(component, copy);
                    }
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            Player.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            Player.Register(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, true, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool self, bool includeInactive)
        {
            if (!self && !includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, found, false, includeInactive);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        /// <summary>
        /// Only the parents' positions are added, so parent scale and rotation play no part, unlike
        /// Unity. For example, a parent at (10, 0) with scale 2 and a child at local (5, 0) gives
        /// (15, 0) here, but (20, 0) in Unity.
        /// </summary>
        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.position + localPosition;
            set => localPosition = parentField == null ? value : value - parentField.position;
        }

        public Transform parent { get => parentField; set => SetParent(value, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parentField?.children.Remove(this);
            parentField = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here; Unity also reorders root objects in the scene.
            if (parentField == null) return;
            var siblings = parentField.children;
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Setting offsetMin or offsetMax leaves sizeDelta unchanged here, while in Unity these
        /// values are linked.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Rect rect
        {
            get
            {
                var parentSize = parentField is RectTransform p ? new Vector2(p.rect.width, p.rect.height) : new Vector2(Screen.width, Screen.height);
                // Here x and y are always 0, with pivot ignored. Unity gives x = -pivot.x × width,
                // so the default pivot 0.5 and width 100 give -50 there.
                return new Rect(0, 0, sizeDelta.x + (anchorMax.x - anchorMin.x) * parentSize.x, sizeDelta.y + (anchorMax.y - anchorMin.y) * parentSize.y);
            }
        }
    }
}
