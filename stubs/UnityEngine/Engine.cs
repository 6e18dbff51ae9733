// Stand-in for Unity's player loop: the host's handle on the simulated engine (frames, lifecycle, coroutines,
// Invoke, Instantiate, Destroy, scene loads), plus the stand-in rule that fills serialized fields of new components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- settings and state the host uses ----
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string d && d.Length > 0 ? d : "./data";
        public static Action<string> SceneBuilder;
        public static Func<string, Object> ResourceBuilder;
        public static float FrameTime = 1f / 30f;
        public static bool Verbose;
        public static readonly List<string> Log = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();   // live objects, creation order
        internal static readonly List<Component> awake = new List<Component>();        // live components that got Awake
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static int assetDepth, deferAwake, deferFill;
        static bool frameRunning, loadingScene;
        static string pendingScene;
        internal static string activeScene = "";

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time, repeat; }

        public static IEnumerable<GameObject> Roots => objects.Where(g => !g.destroyed && g.tr.parentTr == null).ToList();

        public static void Reset()
        {
            foreach (var g in Roots) DestroyNow(g);
            objects.Clear(); awake.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            Physics2D.contacts.Clear();
            assetDepth = deferAwake = deferFill = 0;
            frameRunning = loadingScene = false;
            pendingScene = null; activeScene = "";
            Time.ResetClock();
            Input.Clear();
            Resources.cache.Clear();
            PlayerPrefs.Reload();
            Log.Clear();
        }

        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            ProcessPendingScene();
            FlushDestroys(false);
        }

        public static void Frame()
        {
            ProcessPendingScene();
            frameRunning = true;
            try
            {
                Time.Advance(FrameTime);
                StartPending();
                // FixedUpdate and the 2D physics step run exactly once per frame here, with the
                // frame's delta, where Unity runs them zero or more times per frame on its own
                // fixed timestep.
                CallAll("FixedUpdate");
                Physics2D.Step();
                StartPending();
                CallAll("Update");
                RunInvokes();
                RunCoroutines(false);
                foreach (var a in awake.OfType<Animator>().ToList()) a.Tick(Time.deltaTime);
                CallAll("LateUpdate");
                RunCoroutines(true);
                FlushDestroys(false);
                Input.EndFrame();
            }
            finally { frameRunning = false; }
            ProcessPendingScene();
        }

        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime * 0.01f;
            do Frame(); while (Time.unscaledTime < end);
        }

        public static void MouseDown(Vector3 screenPos) => Input.Press(screenPos);
        public static void MouseUp() => Input.Release();

        public static void Pause(bool paused)
        {
            foreach (var c in awake.OfType<MonoBehaviour>().ToList())
                if (!c.destroyed) Call(c, "OnApplicationPause", paused);
        }

        // ---- logging ----
        internal static void Record(string line)
        {
            Log.Add(line);
            if (Verbose) Console.Error.WriteLine(line);
        }
        static void Report(Exception e, string where)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            string line = $"Exception in {where}: {e}";
            Log.Add(line);
            Console.Error.WriteLine(line);
        }

        // ---- registry and creation ----
        internal static void Register(GameObject g) { if (g.live) objects.Add(g); }
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static GameObject NewChild(GameObject parent, string name)
        {
            int saved = assetDepth;
            assetDepth = parent.live ? 0 : 1;
            var g = new GameObject(name);
            assetDepth = saved;
            g.tr.parentTr = parent.tr;
            parent.tr.children.Add(g.tr);
            return g;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.tr;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && !go.components.Any(c => t.IsInstanceOfType(c)) && !t.IsAbstract) AddComponent(go, t);
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.go = go;
            go.components.Add(comp);
            comp.needsFill = true;
            if (deferFill == 0) Fill(comp);
            if (go.live && deferAwake == 0 && go.activeInHierarchy && !comp.destroyed) Awaken(comp);
            return comp;
        }

        // ---- stand-in rule: serialized Object fields of game scripts left null get a child object named after the field
        //      (a placeholder for asset types such as Sprite or AudioClip; arrays and lists are left alone) ----
        static readonly List<Type> filling = new List<Type>();

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        yield return f;
        }

        internal static void Fill(Component comp)
        {
            comp.needsFill = false;
            // Unity would leave these fields null. Here filling stops once four components are
            // being filled inside one another, and a component field whose type is already being
            // filled further up is skipped, so those fields stay null.
            if (comp is Transform || filling.Count >= 4) return;
            filling.Add(comp.GetType());
            try
            {
                foreach (var f in SerializedFields(comp.GetType()).Where(f => f.DeclaringType.Assembly != stubAssembly).ToList())
                {
                    Type ft = f.FieldType;
                    if (!typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || f.GetValue(comp) != null) continue;
                    if (comp.destroyed || comp.go.destroyed) return;
                    object value = null;
                    if (ft == typeof(GameObject)) value = NewChild(comp.go, f.Name);
                    else if (typeof(Transform).IsAssignableFrom(ft)) value = NewChild(comp.go, f.Name).tr;
                    else if (typeof(Component).IsAssignableFrom(ft))
                    {
                        if (filling.Contains(ft)) continue;
                        value = AddComponent(NewChild(comp.go, f.Name), ft);
                    }
                    else if (ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var asset = (Object)Activator.CreateInstance(ft);
                        asset.name = f.Name;
                        value = asset;
                    }
                    if (value != null) f.SetValue(comp, value);
                }
            }
            finally { filling.RemoveAt(filling.Count - 1); }
        }

        // Runs a builder with lifecycle deferred: fields are filled after it, then new objects come to life.
        static void Build(Action builder)
        {
            deferAwake++; deferFill++;
            try { builder(); }
            catch (Exception e) { Report(e, "scene builder"); }
            finally { deferFill--; }
            try
            {
                foreach (var g in LiveObjects())
                    foreach (var c in g.components.ToList()) if (c.needsFill && !c.destroyed) Fill(c);
            }
            finally { deferAwake--; }
            if (deferAwake == 0)
                foreach (var r in Roots) AwakenTree(r, false);
        }

        // ---- lifecycle ----
        internal static void Awaken(Component c)
        {
            if (c.awoken) return;
            if (c.needsFill) Fill(c);
            c.awoken = true;
            awake.Add(c);
            Call(c, "Awake");
            if (!c.destroyed && (!(c is Behaviour b) || b.enabled) && c.go.activeInHierarchy) Call(c, "OnEnable");
        }

        // Brings an object tree to life: Awake(+OnEnable) for new components; OnEnable again for woken ones when reenable.
        static void AwakenTree(GameObject g, bool reenable)
        {
            if (!g.live || g.destroyed || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToList())
            {
                if (c.destroyed || !g.activeInHierarchy) continue;
                if (!c.awoken) Awaken(c);
                else if (reenable && c is Behaviour b && b.enabled) Call(c, "OnEnable");
            }
            foreach (var ch in g.tr.children.ToList())
                if (ch.go.activeSelf) AwakenTree(ch.go, reenable);
        }

        static void SleepTree(GameObject g)
        {
            foreach (var c in g.components.ToList())
            {
                if (c.awoken && !c.destroyed && c is Behaviour b && b.enabled) Call(c, "OnDisable");
                if (c is MonoBehaviour m) StopCoroutines(m, _ => true);
                if (c is Collider2D col) Physics2D.Forget(col);
            }
            foreach (var ch in g.tr.children.ToList())
                if (ch.go.activeSelf) SleepTree(ch.go);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (!g.live || deferAwake > 0 && nowActive) return;
            if (nowActive) AwakenTree(g, true); else SleepTree(g);
        }

        static void StartPending()
        {
            foreach (var m in awake.OfType<MonoBehaviour>().ToList())
                if (!m.started && !m.destroyed && m.enabled && m.go.activeInHierarchy)
                {
                    m.started = true;
                    Call(m, "Start");
                }
        }

        static void CallAll(string method)
        {
            foreach (var m in awake.OfType<MonoBehaviour>().ToList())
                if (m.started && !m.destroyed && m.enabled && m.go.activeInHierarchy && FindMethod(m.GetType(), method, false) != null)
                    Call(m, method);
        }

        // ---- messages by name (private ones too, as Unity) ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methodCache.TryGetValue(key, out var found)) return found;
            MethodInfo best = null;
            for (var t = type; t != null && best == null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                best = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
            }
            return methodCache[key] = best;
        }

        /// <summary>Calls a message method if the component has one; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Call(Component c, string method, object arg = null, bool withArg = false)
        {
            withArg |= arg != null;
            var m = FindMethod(c.GetType(), method, withArg);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object result = m.Invoke(c, ps.Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator it && c is MonoBehaviour mb) StartCoroutine(mb, it, method);
            }
            catch (Exception e) { Report(e, $"{c.GetType().Name}.{method}"); }
            return true;
        }

        internal static void SendMessage(GameObject g, string method, object arg, bool withArg)
        {
            bool any = false;
            foreach (var c in g.components.ToList())
                if (!c.destroyed && c is MonoBehaviour) any |= Call(c, method, arg, withArg);
            // Unity's SendMessage with its default RequireReceiver option logs an error when no
            // component takes the message; here a missing receiver is only recorded, and only in
            // verbose mode.
            if (!any && Verbose) Record($"SendMessage {method} has no receiver on {g.name}");
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                co.finished = true;
                coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e, "coroutine " + (co.methodName ?? co.owner.GetType().Name)); more = false; co.stack.Clear(); break; }
                if (co.finished) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: co.waitFor = w; co.resumeTime = Time.time + w.seconds; co.realtime = false; return;
                    case WaitForSecondsRealtime w: co.waitFor = w; co.resumeTime = Time.realtimeSinceStartup + w.seconds; co.realtime = true; return;
                    case Coroutine _: case AsyncOperation _: case WaitForEndOfFrame _: co.waitFor = y; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    default: return;   // anything else waits one frame
                }
            }
            co.finished = true;
            coroutines.Remove(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.finished) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.finished = true; coroutines.Remove(co); continue; }
                bool ready;
                switch (co.waitFor)
                {
                    case WaitForEndOfFrame _: ready = endOfFrame; break;
                    case WaitForSeconds _: ready = !endOfFrame && Time.time >= co.resumeTime; break;
                    case WaitForSecondsRealtime _: ready = !endOfFrame && Time.realtimeSinceStartup >= co.resumeTime; break;
                    case Coroutine other: ready = !endOfFrame && other.finished; break;
                    case AsyncOperation op: ready = !endOfFrame && op.isDone; break;
                    default: ready = !endOfFrame && co.steppedFrame < Time.frameCount; break;
                }
                if (ready) Step(co);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                if (!Call(i.owner, i.method)) Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
            }
        }

        // ---- Destroy ----
        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            destroyQueue.Add((obj, Time.time + delay));
        }

        static void FlushDestroys(bool all)
        {
            var due = destroyQueue.Where(e => all || e.time <= Time.time).ToList();
            foreach (var e in due) { destroyQueue.Remove(e); DestroyNow(e.obj); }
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (var ch in g.tr.children.ToList()) foreach (var x in Tree(ch.go)) yield return x;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                if (g.live && g.activeInHierarchy) SleepTree(g);
                foreach (var x in Tree(g).ToList())
                {
                    foreach (var c in x.components.ToList())
                    {
                        if (c.awoken) Call(c, "OnDestroy");
                        Forget(c);
                    }
                    x.destroyed = true;
                    objects.Remove(x);
                }
                g.tr.parentTr?.children.Remove(g.tr);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                if (c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                Forget(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            awake.Remove(c);
            if (c is MonoBehaviour m) { StopCoroutines(m, _ => true); CancelInvoke(m, null); }
            if (c is Collider2D col) Physics2D.Forget(col);
        }

        // ---- scene loading ----
        internal static void RequestScene(string name)
        {
            pendingScene = name;
            // Outside a frame the load runs at once; inside one it waits until the frame ends,
            // after that frame's LateUpdate and destroys, whereas Unity completes a LoadScene at
            // the start of the next frame.
            if (!frameRunning && !loadingScene) ProcessPendingScene();
        }

        static void ProcessPendingScene()
        {
            if (loadingScene) return;
            loadingScene = true;
            try
            {
                while (pendingScene != null)
                {
                    string name = pendingScene;
                    pendingScene = null;
                    foreach (var r in Roots) if (!r.dontDestroy) DestroyNow(r);
                    destroyQueue.RemoveAll(e => e.obj.destroyed);
                    activeScene = name;
                    Build(() => SceneBuilder?.Invoke(name));
                }
                FlushDestroys(false);   // what the new scene's Awake destroyed goes before its Start
            }
            finally { loadingScene = false; }
        }

        // Resources: the host's builder makes the asset tree outside the world; fields are filled after it.
        internal static Object BuildAsset(string path)
        {
            if (ResourceBuilder == null) return null;
            assetDepth++; deferFill++;
            Object result = null;
            try { result = ResourceBuilder(path); }
            catch (Exception e) { Report(e, "resource builder " + path); }
            finally { deferFill--; }
            try
            {
                var root = result as GameObject ?? (result as Component)?.gameObject;
                if (root != null)
                    foreach (var g in Tree(root).ToList())
                        foreach (var c in g.components.ToList()) if (c.needsFill) Fill(c);
            }
            finally { assetDepth--; }
            return result;
        }

        // ---- Find ----
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
                return LiveObjects().Where(g => g.activeInHierarchy).Cast<Object>().ToList();
            return LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c))).Cast<Object>().ToList();
        }

        internal static IEnumerable<Component> InChildren(GameObject g, Type type, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) yield break;
            foreach (var c in g.components.ToList()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            foreach (var ch in g.tr.children.ToList())
                if (includeInactive || ch.go.activeSelf)
                    foreach (var c in InChildren(ch.go, type, includeInactive)) yield return c;
        }

        internal static GameObject FindActive(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var g in LiveObjects())
            {
                if (g.name != parts[0] || rooted && g.tr.parentTr != null) continue;
                var t = parts.Length == 1 ? g.tr : g.tr.FindExisting(string.Join("/", parts.Skip(1)));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            deferAwake++;
            GameObject root;
            try
            {
                root = CopyObject(srcRoot, null, map, pairs);
                root.name = srcRoot.name + "(Clone)";
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
                if (parent != null) root.tr.SetParent(parent, worldStays);
                if (place != null) { root.tr.position = place.Value.pos; root.tr.rotation = place.Value.rot; }
            }
            finally { deferAwake--; }
            if (deferAwake == 0 && root.live) AwakenTree(root, false);
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.SetActiveSilently(src.activeSelf);
            if (parent != null) { dst.tr.parentTr = parent; parent.children.Add(dst.tr); }
            dst.tr.localPos = src.tr.localPos; dst.tr.localRot = src.tr.localRot; dst.tr.localScl = src.tr.localScl;
            map[src] = dst; map[src.tr] = dst.tr;
            pairs.Add((src.tr, dst.tr));
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = dst;
                dst.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledSilently(b.enabled);
                copy.needsFill = c.needsFill;
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var ch in src.tr.children.ToList()) if (!ch.destroyed) CopyObject(ch.go, dst.tr, map, pairs);
            return dst;
        }

        static readonly Assembly stubAssembly = typeof(Object).Assembly;

        // Game scripts: the fields Unity serializes. Stand-in components: all their fields.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool game = src.GetType().Assembly != stubAssembly;
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (game && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    if (game && !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsGenericType) return false;
            // System value types such as DateTime or decimal pass this test and are copied to a
            // clone, though Unity's serializer skips them and leaves the clone's field at its
            // initial value.
            return t.Assembly != typeof(object).Assembly || t.IsValueType;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate _: return v;
                case UnityEventBase ev:
                    var e2 = (UnityEventBase)Activator.CreateInstance(ev.GetType(), true);
                    foreach (var l in ev.Listeners)
                        e2.AddRaw(l.Target is Object tgt && map.TryGetValue(tgt, out var nt) ? Delegate.CreateDelegate(l.GetType(), nt, l.Method) : l);
                    return e2;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                    return arr;
            }
            Type t = v.GetType();
            // A struct is copied as one value, so a list or class object inside it stays shared
            // between original and clone, where Unity's serializer gives the clone its own copies.
            if (t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) list.Add(CopyValue(x, map, depth + 1));
                return list;
            }
            // Objects of a class without the Serializable attribute, and any nested more than five
            // levels deep, are shared with the clone instead of copied; Unity gives a clone's
            // non-serialized field only its initial value and copies serializable classes down to
            // ten levels.
            if (t.Assembly == typeof(object).Assembly || !t.IsSerializable || depth > 5) return v;
            // No constructor runs, and every field of the nested object is copied, private and
            // NonSerialized ones included, while Unity copies only the fields it serializes.
            var copy = RuntimeHelpers.GetUninitializedObject(t);
            for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }
    }
}
