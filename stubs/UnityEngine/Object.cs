// Stand-in for Unity's object model: objects, game objects, components, transforms and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string name_;

        public virtual string name
        {
            get { return name_; }
            set { name_ = value; }
        }
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Object other ? this == other : o == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, (Action<GameObject>)(go =>
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }));
        }

        static T Instantiate<T>(T original, Action<GameObject> place) where T : Object
        {
            // Only a GameObject or a Component can be cloned here; any other Object, such as a
            // Material, fails this cast with an InvalidCastException, whereas Unity's Instantiate
            // copies any Object.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component c)
                    Remap(c, map);
            }
            if (place != null)
                place(copy);
            if (!Engine.loading)
                Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, parent);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelf_ = source.activeSelf_;
            map[source] = go;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and arrays or lists that Remap does not replace (those not holding Objects) stay
                // shared with the original; Unity copies only serialized fields, as fresh copies,
                // and leaves the rest at their initial values.
                Component clone = (Component)c.MemberwiseClone();
                clone.Reset(go);
                go.components.Add(clone);
                Engine.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, t, map);
            return go;
        }

        // References to objects inside the copied tree are pointed at their copies.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                                copy.SetValue(m, i);
                        }
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list)
                            copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        public static void Destroy(Object o)
        {
            Engine.DestroyNow(o);
        }

        public static void Destroy(Object o, float t)
        {
            Engine.destroyLater.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            // A call on a child marks its whole root tree, unlike Unity, which keeps only root
            // objects alive this way and warns for others.
            go.transform.root.gameObject.dontDestroy = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf_ = true;
        internal bool dontDestroy;
        internal bool asset;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name = "GameObject") : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            // Every transform is a RectTransform, so UI code and world code share one kind.
            transform = new RectTransform();
            transform.Reset(this);
            components.Add(transform);
            if (parent == null)
                Engine.roots.Add(this);
            else
                transform.SetParent(parent, false);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelf_; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelf_ || destroyed)
                    return false;
                return transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value)
                return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (Engine.loading || was == activeInHierarchy)
                return;
            if (value)
                Engine.Activate(this);
            else
                Engine.Deactivate(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    return t;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.Reset(this);
            components.Add(c);
            Engine.components.Add(c);
            if (!Engine.loading && activeInHierarchy && c is MonoBehaviour mb)
                Engine.Wake(mb);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal virtual void Reset(GameObject go)
        {
            gameObject = go;
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// Read-only here, while Unity's Component.tag can also be set.
        /// </summary>
        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            foreach (Component c in t.gameObject.components)
            {
                if (c is T item && !c.destroyed)
                    found.Add(item);
            }
            foreach (Transform child in t.children)
                Collect(child, includeInactive, found);
        }
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value)
                    return;
                enabled_ = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Engine.SetEnabled(mb, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        internal override void Reset(GameObject go)
        {
            base.Reset(go);
            awoken = started = onEnabled = false;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(co => co.owner == (object)this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parent_;
        internal List<Transform> children = new List<Transform>();

        internal override void Reset(GameObject go)
        {
            base.Reset(go);
            children = new List<Transform>();
            parent_ = null;
        }

        public Transform parent
        {
            get { return parent_; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parent_ != null)
                parent_.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent_ = p;
            if (p != null)
                p.children.Add(this);
            else
                Engine.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Transform root
        {
            get { return parent_ == null ? this : parent_.root; }
        }

        public Vector3 position
        {
            // World position takes no account of any parent's localScale, unlike Unity, where a
            // parent scaled by 2 doubles its children's offsets.
            get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
            set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
        }

        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string n)
        {
            return children.Find(c => c.name == n && !c.destroyed);
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waitUntil;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
