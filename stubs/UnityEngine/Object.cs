// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set
            {
                if (this is Component c)
                    c.gameObject.name = value;
                else
                    objectName = value;
            }
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other is null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Copy(original, parent);
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        // There is only one scene, so nothing is ever unloaded.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects())
            {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found is not null)
                    return found;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public Transform transform
        {
            get { return (Transform) components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (components.Find(c => required.type.IsInstanceOfType(c)) is null)
                    AddComponent(required.type);
            }
            Component component = (Component) Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                    return found;
            }
            return default;
        }

        /// <summary>Searches this object and its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Hierarchy(this))
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is T t && !c.destroyed)
                        found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found is not null)
                    return found;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, which returns a Coroutine that can be
        /// yielded or passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            // Position is the plain sum of the local positions up the chain; this stub has no
            // parent rotation or scale, which Unity applies.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform is null)
                Engine.roots.Remove(gameObject);
            else
                parentTransform.children.Remove(this);
            // The local position is kept on reparenting, so the world position can change, whereas
            // Unity's SetParent keeps the world position by default.
            parentTransform = newParent;
            if (newParent is not null)
                newParent.children.Add(this);
            else if (!gameObject.prefab)
                Engine.roots.Add(gameObject);
            Engine.Refresh(gameObject);
        }

        public Transform Find(string name)
        {
            // Matches only a direct child by its exact name, whereas Unity's Find also accepts a
            // slash-separated path to deeper children.
            return children.Find(child => child.name == name);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
