// Stand-in for the Unity engine: GameObject, its components and the scene look-ups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private readonly Transform _transform;
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal bool _keepOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _isAsset = EngineHost._buildingAsset > 0;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (!_isAsset)
                EngineHost._objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && ((object)_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is ever sent here: not on activation, not on deactivation,
            // and not when a component is added or enabled. Unity sends OnEnable after Awake and
            // OnDisable when an object is deactivated or a behaviour is disabled.
            _activeSelf = value;
            if (value)
                AwakePending();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Awake runs at once while the object is active in the hierarchy, else when it becomes so.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            _components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b != null && !_isAsset)
            {
                EngineHost._behaviours.Add(b);
                if (EngineHost._holdAwake == 0 && activeInHierarchy)
                    EngineHost.Awake(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; (object)t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        // Finds an active scene object by name; prefab assets are never found.
        public static GameObject Find(string name)
        {
            // The name is compared whole, so '/' has no special meaning here. Unity reads a name
            // containing '/' as a path through the hierarchy.
            foreach (GameObject g in EngineHost._objects)
                if (!g._destroyed && g.name == name && g.activeInHierarchy)
                    return g;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag that no active object carries gives null here, whether or not the tag is
            // defined. Unity throws a UnityException for a tag that is not defined in the Tag
            // Manager.
            foreach (GameObject g in EngineHost._objects)
                if (!g._destroyed && g.tag == tag && g.activeInHierarchy)
                    return g;
            return null;
        }

        internal void AwakePending()
        {
            if (_isAsset || _destroyed || !activeInHierarchy)
                return;
            foreach (Component c in _components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && !b._awoken && !b._destroyed && EngineHost._holdAwake == 0)
                    EngineHost.Awake(b);
            }
            for (int i = 0; i < _transform.childCount; i++)
                _transform.GetChild(i).gameObject.AwakePending();
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && _gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            // Starts even on an inactive GameObject. Unity logs an error and does not start a
            // coroutine there.
            return EngineHost.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // Returned by StartCoroutine; `yield return` it to wait until that coroutine has finished.
    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal System.Collections.IEnumerator _routine;
        internal bool _done;
        internal int _resumeFrame;
        internal Coroutine _waitingOn;
        internal Coroutine _waiter;
    }

    public class Transform : Component
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Vector3 _localScale = Vector3.one;
        private Vector3 _localEulerAngles;

        internal Transform()
        {
        }

        // Setting the parent keeps the world position and scale, as in Unity.
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                _localScale = (object)_parent == null ? scale : Divide(scale, _parent.lossyScale);
                eulerAngles = euler;
            }
            _gameObject.AwakePending();
        }

        internal void SetParentRaw(Transform p)
        {
            if ((object)_parent != null)
                _parent._children.Remove(this);
            _parent = p;
            if ((object)p != null)
                p._children.Add(this);
        }

        internal void CopyLocal(Transform src)
        {
            _localPosition = src._localPosition;
            _localScale = src._localScale;
            _localEulerAngles = src._localEulerAngles;
        }

        // Rotation is kept as a value only: world positions follow the parents' positions and scales.
        public Vector3 position
        {
            get { return (object)_parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
            set { _localPosition = (object)_parent == null ? value : Divide(value - _parent.position, _parent.lossyScale); }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return (object)_parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 eulerAngles
        {
            // World angles are the parents' Euler angles added component by component, and they
            // are never wrapped. Unity composes the rotations and returns each angle in the range
            // 0 to 360.
            get { return (object)_parent == null ? _localEulerAngles : _parent.eulerAngles + _localEulerAngles; }
            set { _localEulerAngles = (object)_parent == null ? value : value - _parent.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localEulerAngles; }
            set { _localEulerAngles = value; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }
}
