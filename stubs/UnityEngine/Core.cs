// Stand-in for UnityEngine's object model (Object, GameObject, Component, Transform, RectTransform,
// MonoBehaviour, ScriptableObject, serialization attributes): the Unity engine is a host these machines
// lack. Instantiate clones a prefab hierarchy as Unity does (serialized fields copied, references inside
// the prefab pointed at the clones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class Object
    {
        private string _name;
        internal bool Destroyed;

        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.Destroyed;
            var bNull = ReferenceEquals(b, null) || b.Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives only the name here; Unity's Object.ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>
        /// Only GameObjects and Components can be cloned here: a ScriptableObject or a null
        /// original ends in a NullReferenceException. Unity copies any Object, and throws an
        /// ArgumentException for null.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>();
            var clone = CloneHierarchy(sourceGo, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src)
                    Serialization.CopyFields(src, pair.Value, map);
            clone.name = sourceGo.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (parent == null) SceneManagement.SceneManager.AddRoot(clone);
            return (T) map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, false, source.transform is RectTransform ? new[] {typeof(RectTransform)} : new Type[0])
                {tag = source.tag, ActiveSelf = source.ActiveSelf};
            map[source] = go;
            foreach (var component in source.Components)
            {
                var copy = component is Transform ? go.transform : go.CreateComponent(component.GetType(), false);
                map[component] = copy;
            }
            foreach (var child in source.transform.Children)
                CloneHierarchy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            SceneManagement.SceneManager.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).ToArray();

        /// <summary>
        /// Destruction happens at once here, so the object compares equal to null straight after
        /// the call; Unity waits until the end of the current frame. Objects other than a
        /// GameObject or a Component are left as they are, while Unity destroys them too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
        }

        /// <summary>
        /// Keeps the whole root hierarchy of a child object here; Unity accepts only root
        /// GameObjects, or components on them, and only logs a warning for any other object.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            SceneManagement.SceneManager.KeepAcrossScenes(go.transform.root.gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        internal bool IsPrefab;
        internal List<IDisposable> OnDestroyed;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf => ActiveSelf;
        public bool activeInHierarchy => !Destroyed && !IsPrefab && ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components) : this(name, false, components)
        {
            SceneManagement.SceneManager.AddRoot(this);
        }

        internal GameObject(string name, bool _, params Type[] components)
        {
            this.name = name;
            var rect = components.Contains(typeof(RectTransform));
            transform = (Transform) CreateComponent(rect ? typeof(RectTransform) : typeof(Transform), rect);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                CreateComponent(type, false);
        }

        internal Component CreateComponent(Type type, bool _)
        {
            var component = (Component) Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        /// <summary>
        /// Only deactivation sends a message here; Unity calls OnEnable, and Awake on first
        /// activation, within SetActive(true).
        /// </summary>
        public void SetActive(bool value)
        {
            if (ActiveSelf == value) return;
            var wasActive = activeInHierarchy;
            ActiveSelf = value;
            if (wasActive && !activeInHierarchy) Engine.SendDisable(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));
        /// <summary>
        /// No message is sent during the call; Unity runs Awake, and OnEnable when the object is
        /// active, before AddComponent returns.
        /// </summary>
        public Component AddComponent(Type type) => CreateComponent(type, false);

        internal void RemoveComponent(Component c)
        {
            if (activeInHierarchy) Engine.Send(c, "OnDisable");
            Engine.Send(c, "OnDestroy");
            c.Destroyed = true;
            Components.Remove(c);
        }

        public T GetComponent<T>() => (T) (object) GetComponent(typeof(T));
        public Component GetComponent(Type type) => Components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.ActiveSelf) return;
            result.AddRange(go.Components.OfType<T>());
            foreach (var child in go.transform.Children.ToList()) Collect(child.gameObject, includeInactive, result);
        }

        internal void DestroyHierarchy()
        {
            if (Destroyed) return;
            if (activeInHierarchy) Engine.SendDisable(this);
            foreach (var child in transform.Children.ToList()) child.gameObject.DestroyHierarchy();
            foreach (var c in Components.ToList()) Engine.Send(c, "OnDestroy");
            foreach (var c in Components) c.Destroyed = true;
            Destroyed = true;
            transform.SetParent(null, false);
            SceneManagement.SceneManager.RemoveRoot(this);
            if (OnDestroyed != null) foreach (var d in OnDestroyed.ToList()) d.Dispose();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            // Only disabling sends a message here; setting enabled to true in Unity calls OnEnable
            // on an active object.
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!value && gameObject.activeInHierarchy) Engine.Send(this, "OnDisable");
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Started, EnabledSent;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T) CreateInstance(typeof(T));

        /// <summary>
        /// The new instance is named after its type and gets no Awake or OnEnable; in Unity its
        /// name is empty and both messages run.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject) Activator.CreateInstance(type, true);
            so.name = type.Name;
            return so;
        }
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Quaternion _localRotation = Quaternion.identity;
        [SerializeField] private Vector3 _localScale = Vector3.one;
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Transform parent => _parent;
        public Transform root => _parent == null ? this : _parent.root;
        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);
        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            var oldParent = _parent;
            if (oldParent != null) oldParent.Children.Remove(this);
            else if (newParent != null) SceneManagement.SceneManager.RemoveRoot(gameObject);
            _parent = newParent;
            if (newParent != null) newParent.Children.Add(this);
            else if (oldParent != null && !gameObject.Destroyed && !gameObject.IsPrefab) SceneManagement.SceneManager.AddRoot(gameObject);
            if (worldPositionStays) position = world;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Transform Find(string path)
        {
            var current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.Children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 _sizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta { get => _sizeDelta; set => _sizeDelta = value; }

        /// <summary>
        /// This is the local x and y here, with no anchors or pivot; Unity measures
        /// anchoredPosition from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    internal static class Serialization
    {
        public static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute));

        public static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f))
                        f.SetValue(target, Copy(f.GetValue(source), map));
        }

        private static object Copy(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var clone) ? clone : o;
                case string _: return value;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList) Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            var t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || !t.IsSerializable || value is Delegate) return value;
            var instance = Activator.CreateInstance(t, true);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
