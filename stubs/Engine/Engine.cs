// Stand-in for the Unity engine's runtime: object registry, messages by reflection, coroutines,
// deferred destruction, Instantiate's deep copy, trigger physics, scene loading and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
        internal static Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        internal static Scene activeScene;
        internal static string pendingLoad;
        internal static bool building;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && g.inScene).ToList();
        static List<MonoBehaviour> Behaviours() =>
            SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // Sends a message as Unity does: a method that takes no argument gets none.
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var m = Find(b.GetType(), message);
            if (m == null || b.destroyed) return;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (Exception e) { LogException(e); }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (building) { pendingWake.Add(b); return; }
            if (b.destroyed || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.WriteLine($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.waitingFor = null;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { LogException(e); c.done = true; return; }
            object y = c.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested);
            if (y is WaitForSeconds w) y = Time.time + w.seconds;
            c.waitingFor = y;
            c.frame = frame;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                // Any other yielded value, such as the int 0, never matches here, so the coroutine
                // waits for good; a yielded float is read as a Time.time to wait for. Unity
                // resumes a coroutine on the next frame for any value it does not know.
                bool ready = endOfFrame ? c.waitingFor is WaitForEndOfFrame
                    : c.frame < frame && (c.waitingFor == null || c.waitingFor is float at && Time.time >= at
                        || c.waitingFor is Coroutine inner && inner.done || c.waitingFor is YieldInstruction && !(c.waitingFor is WaitForEndOfFrame));
                if (ready) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (var c in coroutines) if (c.owner == b) c.done = true;
        }

        internal static void Destroy(Object obj, float at) { destroyQueue.Add((obj, at)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component comp && !(obj is Transform))
            {
                if (comp is MonoBehaviour mb) Finish(mb);
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
                return;
            }
            // Destroying a Transform here destroys its whole game object. Unity refuses to destroy
            // a Transform and logs an error instead.
            if (obj is Transform tr) obj = tr.gameObject;
            if (!(obj is GameObject go)) { obj.destroyed = true; return; }
            var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
            foreach (var g in all)
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Finish(b);
            go.transform.SetParent(null, false);
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
        }

        static void Finish(MonoBehaviour b)
        {
            StopCoroutines(b);
            if (!b.awoken || !b.gameObject.inScene) return;
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
            Send(b, "OnDestroy");
        }

        internal static Object Instantiate(Object original, Transform parent, bool placed, (Vector3 position, Quaternion rotation)? at)
        {
            var sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject Clone(GameObject g, Transform p)
            {
                var copy = new GameObject(g.name) { tag = g.tag, activeSelfFlag = g.activeSelfFlag };
                map[g] = copy;
                map[g.transform] = copy.transform;
                if (p != null) copy.transform.SetParent(p, false);
                foreach (var c in g.components.Skip(1))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.owner = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
                foreach (var child in g.transform.children) Clone(child.gameObject, copy.transform);
                return copy;
            }
            var root = Clone(sourceRoot, null);
            root.name = sourceRoot.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Transform t)
                {
                    var ct = (Transform)pair.Value;
                    ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
                }
                else if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            }
            var rt = root.transform;
            if (parent == null && sourceRoot.transform.parent != null)
            {
                rt.localPosition = sourceRoot.transform.position; rt.localRotation = sourceRoot.transform.rotation;
                rt.localScale = sourceRoot.transform.lossyScale;
            }
            if (parent != null) rt.SetParent(parent, false);
            if (at.HasValue) { rt.position = at.Value.position; rt.rotation = at.Value.rotation; }
            if (root.inScene)
                foreach (var t in rt.SelfAndDescendants().ToList())
                    if (t.gameObject.activeInHierarchy)
                        foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            return map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabledFlag = fb.enabledFlag;
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain class or a dictionary, is shared
            // by the original and the copy. Unity gives the copy its own instance of a
            // serializable class, and it does not copy a dictionary at all.
            return v;
        }

        /// <summary>
        /// Returns the axis-aligned box around the collider's eight transformed corners, so a
        /// rotated box reaches further here than in Unity, which tests the oriented box as it is.
        /// </summary>
        static (Vector3 min, Vector3 max) Bounds(BoxCollider c)
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = c.center + Vector3.Scale(c.size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var p = c.transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }

        static void Physics()
        {
            // Only BoxCollider takes part, so other collider types never touch anything. Unlike
            // Unity, trigger messages are sent even when neither side has a Rigidbody.
            var colliders = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>())
                .Where(c => c.enabled).ToList();
            var boxes = colliders.Select(Bounds).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var (p, q) = (boxes[i], boxes[j]);
                    if (p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y && p.min.z < q.max.z && q.min.z < p.max.z)
                        now.Add((a, b));
                }
            foreach (var pair in now)
            {
                string message = contacts.Contains(pair) || contacts.Contains((pair.Item2, pair.Item1)) ? "OnTriggerStay" : "OnTriggerEnter";
                Deliver(pair.Item1, pair.Item2, message);
                Deliver(pair.Item2, pair.Item1, message);
            }
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && Alive(a) && Alive(b))
                {
                    Deliver(a, b, "OnTriggerExit");
                    Deliver(b, a, "OnTriggerExit");
                }
            contacts = now;
        }

        static bool Alive(BoxCollider c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

        static void Deliver(BoxCollider self, BoxCollider other, string message)
        {
            if (!Alive(self) || !Alive(other)) return;
            var targets = new List<GameObject> { self.gameObject };
            for (var t = self.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody>() != null)
                {
                    if (t.gameObject != self.gameObject) targets.Add(t.gameObject);
                    break;
                }
            foreach (var g in targets)
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken) Send(b, message, other);
        }

        internal static void Load(string name)
        {
            pendingLoad = null;
            var scene = scenes[name];
            foreach (var g in objects.ToList())
                if (!g.destroyed && g.transform.parent == null && !g.keptOnLoad && !g.isPrefab) DestroyNow(g);
            objects.RemoveAll(o => o.destroyed || !o.inScene);
            activeScene = new Scene(name, scene.index);
            building = true;
            try { scene.build(); }
            finally { building = false; }
            var wake = pendingWake.ToList();
            pendingWake.Clear();
            foreach (var b in wake) Wake(b);
            SceneManager.RaiseSceneLoaded(activeScene);
        }

        internal static void Step()
        {
            frame++;
            Time.Advance();
            Input.BeginFrame();
            foreach (var b in Behaviours())
                if (b.awoken && !b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Triggers are checked exactly once per frame, before Update. Unity ties them to fixed
            // steps, which can run zero or several times in one frame.
            Physics();
            foreach (var b in Behaviours()) if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            ResumeCoroutines(false);
            foreach (var b in Behaviours()) if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "LateUpdate");
            ResumeCoroutines(true);
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLoad != null) Load(pendingLoad);
            Input.EndFrame();
        }

        internal static void Broadcast(string message, object arg = null)
        {
            foreach (var b in Behaviours()) if (b.awoken && !b.destroyed) Send(b, message, arg);
        }

        internal static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects = new List<GameObject>();
            coroutines.Clear(); destroyQueue.Clear(); pendingWake.Clear(); scenes.Clear(); contacts.Clear();
            pendingLoad = null; building = false; frame = 0; activeScene = default;
        }
    }
}
