// Stand-in for the Unity engine's player loop: scene load, lifecycle calls, frames, coroutines, destroy.
// The host builds a scene, calls Load, then Step or Run; Reset clears everything for a fresh scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameLength = 0.02f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Action> nextFrame = new List<Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool loaded;
        private static int building;
        private static int frameCount;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float resumeAt;
            public bool done;
        }

        /// <summary>Destroys the scene and sets time, random numbers, saved preferences and services back to a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
                DestroyNow(go);
            roots.Clear();
            destroyQueue.Clear();
            nextFrame.Clear();
            routines.Clear();
            loaded = false;
            frameCount = 0;
            Time.Reset();
            Random.Reset();
            PlayerPrefs.Reload();
            DG.Tweening.Tweens.Reset();
            EasyMobile.AdManager.Reset();
            EasyMobile.GameServiceManager.Reset();
        }

        /// <summary>Keeps a prefab out of the scene: it gets no lifecycle calls and no search finds it.</summary>
        public static void KeepOutOfScene(GameObject prefab)
        {
            prefab.prefab = true;
            roots.Remove(prefab);
        }

        /// <summary>Makes the built scene active, as loading it does: Awake and OnEnable on every active object.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (GameObject go in roots.ToArray())
                Refresh(go);
        }

        /// <summary>Every object of the scene, parents before their children.</summary>
        public static List<GameObject> Objects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots)
                all.AddRange(Hierarchy(root));
            return all;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / FrameLength - 0.001f); i++)
                Step();
        }

        public static void Step()
        {
            frameCount++;
            Time.realtimeSinceStartup += FrameLength;
            // Each step advances a fixed 0.02 s, unlike Unity, whose frames take as long as they
            // take; Time.time follows deltaTime scaled by timeScale.
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            Action[] actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in actions)
                Guard(action);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in Objects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b && b.live)
                        behaviours.Add(b);
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.live)
                    Call(b, "Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.done && r.frame < frameCount && Time.time >= r.resumeAt)
                    Advance(r);
            }
            routines.RemoveAll(r => r.done);
            DG.Tweening.Tweens.Update(Time.deltaTime);
            Object[] destroyed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in destroyed)
            {
                // In this stub a component passed to Destroy is dropped from the queue and left in
                // place, unlike Unity, which removes the component at the end of the frame.
                if (obj is GameObject go)
                    DestroyNow(go);
            }
        }

        internal static void Later(Action action)
        {
            nextFrame.Add(action);
        }

        internal static List<GameObject> Hierarchy(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children.ToArray())
                all.AddRange(Hierarchy(child.gameObject));
            return all;
        }

        internal static void Refresh(GameObject go)
        {
            if (!loaded || building > 0)
                return;
            foreach (GameObject o in Hierarchy(go))
                foreach (Component c in o.components.ToArray())
                    Refresh(c);
        }

        /// <summary>Calls Awake, OnEnable or OnDisable as the component's state has changed.</summary>
        internal static void Refresh(Component c)
        {
            if (!loaded || building > 0 || c is not MonoBehaviour b || !InScene(b.gameObject))
                return;
            bool active = b.gameObject.activeInHierarchy && !b.destroyed;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (active && b.enabled && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
            else if (!(active && b.enabled) && b.live)
            {
                b.live = false;
                if (!active)
                    StopCoroutines(b, null);
                Call(b, "OnDisable");
            }
        }

        private static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent is not null)
                t = t.parent;
            return !t.gameObject.prefab;
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            building++;
            try
            {
                copy = CopyTree(original, parent, map);
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from && from is not Transform)
                        CopyFields(from, (Component) pair.Value, map);
                }
            }
            finally
            {
                building--;
            }
            Refresh(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag };
            go.SetActive(original.activeSelf);
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components)
            {
                if (c is not Transform)
                    map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies the component's own fields; references into the copied hierarchy point at the copies.
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    // Every instance field is copied by reference, private and unserialized ones
                    // too. Unity copies only serialized fields and gives the copy its own lists
                    // and arrays, while here the original and the copy share them.
                    f.SetValue(to, value is Object o && map.TryGetValue(o, out Object copy) ? copy : value);
                }
            }
            if (from is Behaviour b)
                ((Behaviour) to).enabled = b.enabled;
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            List<GameObject> all = Hierarchy(go);
            foreach (GameObject o in all)
            {
                o.destroyed = true;
                foreach (Component c in o.components)
                    c.destroyed = true;
            }
            foreach (GameObject o in all)
            {
                foreach (Component c in o.components)
                {
                    Refresh(c);
                    if (c is MonoBehaviour b && b.awoken)
                        Call(b, "OnDestroy");
                }
            }
            if (go.transform.parent is null)
                roots.Remove(go);
            else
                go.transform.parent.children.Remove(go.transform);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Advance(r);
        }

        // Stops the owner's coroutines: only that instance when one is given, else all of them.
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Routine r in routines)
            {
                if (ReferenceEquals(r.owner, owner) && (routine is null || ReferenceEquals(r.routine, routine)))
                    r.done = true;
            }
        }

        private static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.routine.MoveNext());
            if (!more)
            {
                r.done = true;
                return;
            }
            r.frame = frameCount;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
            // IEnumerator included, resumes it on the next frame. Unity instead runs a yielded
            // IEnumerator or Coroutine to its end first.
            r.resumeAt = r.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        private static void Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo method))
            {
                for (Type t = b.GetType(); method is null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(b.GetType(), name)] = method;
            }
            if (method is not null)
                Guard(() => method.Invoke(b, null));
        }

        // As in the engine, an exception in one call is logged and the frame goes on.
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Debug.Log(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace?.Split('\n')[0]);
            }
        }
    }
}
