// Stand-in for the Unity engine: the player loop (frames, messages, coroutines, Invoke, destroys, scene
// loads) and StandIn, the host's side that Unity has no API for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the host does: runs frames, resets the world, presses keys and buttons.</summary>
    public static class StandIn
    {
        public static void Step(float dt = 0.02f) { Engine.Step(dt); }
        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames; i++) Engine.Step(dt);
        }
        public static void Reset() { Engine.Reset(); }
        public static void SetKey(KeyCode key, bool down) { Input.Set(Input.keys, key, down); }
        public static void SetButton(string button, bool down) { Input.Set(Input.buttons, button, down); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
    }

    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static double time;
        internal static int frameCount;
        internal static int sceneIndex;
        internal static int pendingScene = -1;
        const double Eps = 1e-5;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                g.destroyed = true;
                foreach (Component c in g.comps) c.destroyed = true;
            }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            time = 0; frameCount = 0; sceneIndex = 0; pendingScene = -1;
            Time.timeScale = 1f; Time.deltaTime = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            AudioListener.pause = false;
            SceneManager.Clear();
            Physics.ignored.Clear();
            Application.ClearLog();
            Application.platform = RuntimePlatform.WindowsEditor;
        }

        internal static void Step(float dt)
        {
            FlushDestroys();
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;

            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.awoken || b.started || !Object.Alive(b) || !b.isActiveAndEnabled) continue;
                b.started = true;
                object r = Invoke(b, "Start", new object[0]);
                if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
            }
            // FixedUpdate runs once per frame with the frame's scaled time, unlike Unity, which
            // runs it zero or more times a frame at Time.fixedDeltaTime.
            Send("FixedUpdate");
            // Bodies move by velocity alone, with no gravity, drag or collisions, unlike Unity's
            // physics, which applies gravity to bodies that use it and resolves contacts.
            foreach (Rigidbody rb in Live<Rigidbody>())
                if (!rb.isKinematic) rb.transform.position += rb.velocity * Time.deltaTime;
            foreach (AI.NavMeshAgent a in Live<AI.NavMeshAgent>()) a.Move(Time.deltaTime);
            Send("Update");
            RunCoroutines();
            RunInvokes();
            foreach (GameObject g in objects.ToArray())
            {
                Animator an = g.GetComponent<Animator>();
                if (an == null || !an.isActiveAndEnabled) continue;
                // OnAnimatorIK goes to every started, enabled behaviour on an object with an
                // active Animator, once a frame with layer 0. Unity calls it only for layers whose
                // IK pass is switched on.
                foreach (MonoBehaviour b in g.Comps<MonoBehaviour>(true))
                    if (b.started && b.isActiveAndEnabled) Call(b, "OnAnimatorIK", new object[] { 0 }, false);
            }
            Send("LateUpdate");
            FlushDestroys();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) DestroyNow(g);
                sceneIndex = index;
                SceneManager.Loaded(index);
            }
            Input.EndFrame();
        }

        static MonoBehaviour[] Behaviours() { return objects.ToArray().SelectMany(g => g.Comps<MonoBehaviour>(true)).ToArray(); }
        static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.Comps<T>(true)).Where(c => !(c is Behaviour) || (c as Behaviour).enabled);
        }
        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Object.Alive(b) && b.isActiveAndEnabled) Call(b, message, new object[0], false);
        }

        internal static void Walk(GameObject g, Action<GameObject> action)
        {
            action(g);
            foreach (Transform c in g.transform.children.ToArray()) Walk(c.gameObject, action);
        }

        // Sends Awake, OnEnable and OnDisable as the object's state asks, and stops the coroutines of
        // objects that went inactive.
        internal static void Refresh(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            Walk(root, tree.Add);
            foreach (GameObject g in tree)
                foreach (MonoBehaviour b in g.Comps<MonoBehaviour>(true)) RefreshBehaviour(b);
        }

        internal static void RefreshBehaviour(MonoBehaviour b)
        {
            if (!Object.Alive(b)) return;
            if (b.go.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", new object[0], false);
            }
            bool on = Object.Alive(b) && b.enabledFlag && b.go.activeInHierarchy;
            if (on && !b.enableSent) { b.enableSent = true; Call(b, "OnEnable", new object[0], false); }
            else if (!on && b.enableSent) { b.enableSent = false; Call(b, "OnDisable", new object[0], false); }
            if (!b.go.activeInHierarchy) foreach (Coroutine c in coroutines.Where(c => c.owner == b)) c.done = true;
        }

        static MethodInfo Find(Type type, string name, int argc)
        {
            string key = type.FullName + "." + name + "/" + argc;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            methods[key] = m;
            return m;
        }

        // Calls a message by name; an exception is logged as an error and the loop goes on.
        internal static bool Call(MonoBehaviour b, string name, object[] args, bool orWithout)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null && orWithout && args.Length > 0) { m = Find(b.GetType(), name, 0); args = new object[0]; }
            if (m == null) return false;
            Run(m, b, args);
            return true;
        }

        internal static object Invoke(MonoBehaviour b, string name, object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            return m == null ? null : Run(m, b, args);
        }

        static object Run(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Debug.Write(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (!Object.Alive(b) || !b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = b };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.done = true; return; }
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.waitFor = y;
                co.frame = frameCount;
                if (y is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame >= frameCount) return false;
            object w = co.waitFor;
            if (w is WaitForSeconds) return time + Eps >= co.resumeAt;
            if (w is WaitUntil) return ((WaitUntil)w).predicate();
            if (w is Coroutine) return ((Coroutine)w).done;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!Object.Alive(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Contains(inv) || inv.due > time + Eps) continue;
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                if (!Object.Alive(inv.owner)) { invokes.Remove(inv); continue; }
                MethodInfo m = Find(inv.owner.GetType(), inv.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Run(m, inv.owner, new object[0]);
            }
        }

        static void FlushDestroys()
        {
            foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
            {
                if (d.Value > time + Eps) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                List<GameObject> tree = new List<GameObject>();
                Walk(g, tree.Add);
                List<MonoBehaviour> bs = tree.SelectMany(x => x.Comps<MonoBehaviour>(true)).ToList();
                foreach (MonoBehaviour b in bs) if (b.enableSent) { b.enableSent = false; Call(b, "OnDisable", new object[0], false); }
                foreach (MonoBehaviour b in bs) if (b.awoken) Call(b, "OnDestroy", new object[0], false);
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                foreach (GameObject x in tree)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps) c.destroyed = true;
                    objects.Remove(x);
                }
                return;
            }
            Component comp = o as Component;
            // Destroying a Transform is silently ignored here, unlike Unity, which refuses it with
            // an error.
            if (comp is Transform) return;
            if (comp != null)
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null && b.enableSent) { b.enableSent = false; Call(b, "OnDisable", new object[0], false); }
                if (b != null && b.awoken) Call(b, "OnDestroy", new object[0], false);
                comp.go.comps.Remove(comp);
            }
            o.destroyed = true;
        }

        // Copies a hierarchy with its components' fields; references inside the copy point at the copies.
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            GameObject src = original as GameObject ?? ((Component)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) if (!(c is Transform)) Relink(c, map);
            if (parent != null) root.transform.SetParent(parent, false);
            if (pos.HasValue) root.transform.position = pos.Value;
            if (rot.HasValue) root.transform.rotation = rot.Value;
            if (src.activeSelf) root.SetActive(true);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            g.activeSelfFlag = false;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                // Every field is copied here, including private ones not marked for serialization,
                // unlike Unity's Instantiate, which copies serialized fields only.
                Component copy = (Component)c.ShallowCopy();
                copy.go = g;
                MonoBehaviour b = copy as MonoBehaviour;
                if (b != null) { b.awoken = false; b.started = false; b.enableSent = false; }
                copy.Cloned();
                g.comps.Add(copy);
                map[c] = copy;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CloneTree(ch.gameObject, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
                cg.activeSelfFlag = ch.gameObject.activeSelf;
            }
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            return g;
        }

        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    Object o = v as Object;
                    Object mapped;
                    if (o != null && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
                    else if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                            for (int i = 0; i < a.Length; i++)
                            {
                                Object e = a.GetValue(i) as Object;
                                if (e != null && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
                            }
                        f.SetValue(c, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        IList l = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in (IList)v) l.Add(e is Object && map.ContainsKey((Object)e) ? map[(Object)e] : e);
                        f.SetValue(c, l);
                    }
                }
            }
        }
    }
}
