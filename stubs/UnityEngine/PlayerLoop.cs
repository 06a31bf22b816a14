// Part of the Unity engine stand-in: the player loop. It sends the scripts' messages (found by name,
// private or not, as Unity does), runs coroutines, Invoke calls, async continuations, and destroys
// objects at the end of the frame. The host drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        private const BindingFlags InstanceMembers =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> _invokes = new List<InvokeCall>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<(Object, float)> _delayedDestroys = new List<(Object, float)>();
        private static List<Action> _nextFrame = new List<Action>();

        internal static readonly EngineSynchronizationContext Context = new EngineSynchronizationContext();
        internal static int frameCount;

        /// <summary>The physics step, run after each FixedUpdate pass (bodies move, collisions are found).</summary>
        internal static event Action PhysicsStep;
        /// <summary>Set while the host adds a component whose fields it fills before Awake.</summary>
        internal static bool holdWake;

        private sealed class InvokeCall
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
        }

        #region Registry
        internal static void Register(GameObject go) => _objects.Add(go);

        internal static bool IsLive(GameObject go) => !go.destroyed && !go.transform.root.gameObject.isAsset;

        internal static IEnumerable<GameObject> SceneObjects() => _objects.Where(IsLive).ToList();

        internal static void Clear()
        {
            // Assets (loaded prefabs) outlive the scene, as in Unity.
            foreach (var go in _objects.Where(IsLive).ToList())
            {
                go.components.ForEach(c => c.destroyed = true);
                go.destroyed = true;
                _objects.Remove(go);
            }
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _toDestroy.Clear();
            _delayedDestroys.Clear();
            _nextFrame.Clear();
            Context.Clear();
            frameCount = 0;
        }
        #endregion

        #region Messages
        /// <summary>Calls the most derived method of that name with no parameters, if the script has one.</summary>
        internal static object Send(object target, string message)
        {
            MethodInfo method = FindMethod(target.GetType(), message);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        /// <summary>The message with its argument to each running script of the object that has it.</summary>
        internal static void SendToObject(GameObject go, string message, object argument)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(Runs).ToList())
            {
                MethodInfo method = null;
                for (Type t = b.GetType(); t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(InstanceMembers).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == 1);
                }
                try
                {
                    method?.Invoke(b, new[] { argument });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (_messages.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(InstanceMembers).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
                if (found != null)
                {
                    break;
                }
            }
            _messages[(type, name)] = found;
            return found;
        }

        private static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && IsLive(b.gameObject);

        internal static void Added(MonoBehaviour behaviour)
        {
            _behaviours.Add(behaviour);
            if (IsLive(behaviour.gameObject) && behaviour.gameObject.activeInHierarchy)
            {
                Wake(behaviour);
            }
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.onEnableSent && !b.destroyed)
            {
                b.onEnableSent = true;
                Send(b, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour b)
        {
            if (b.onEnableSent)
            {
                b.onEnableSent = false;
                Send(b, "OnDisable");
            }
        }

        /// <summary>Awake and OnEnable for each script below an object that has just become active.</summary>
        internal static void Activate(GameObject root)
        {
            if (!IsLive(root) || !root.activeInHierarchy)
            {
                return;
            }
            foreach (var go in root.Hierarchy().Where(g => g.activeInHierarchy).ToList())
            {
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    Wake(b);
                }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                Disable(b);
                StopCoroutines(b);
            }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!IsLive(b.gameObject) || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Disable(b);
            }
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (!wasActive && go.activeInHierarchy)
            {
                Activate(go);
            }
            else if (wasActive && !go.activeInHierarchy)
            {
                foreach (var g in go.Hierarchy().ToList())
                {
                    Deactivated(g);
                }
            }
        }
        #endregion

        #region Frame
        private static void RunStarts()
        {
            foreach (var b in _behaviours.ToList())
            {
                if (!b.started && b.awoken && Runs(b))
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(b, routine);
                    }
                }
            }
        }

        private static void SendToAll(string message)
        {
            foreach (var b in _behaviours.ToList())
            {
                if (b.started && Runs(b))
                {
                    Send(b, message);
                }
            }
        }

        internal static void Frame(float deltaTime)
        {
            frameCount++;
            Time.time += deltaTime;
            var nextFrame = _nextFrame;
            _nextFrame = new List<Action>();
            RunStarts();
            Time.deltaTime = Time.fixedDeltaTime;
            // Fixed steps are not carried over between frames in this stub. Each frame runs enough
            // FixedUpdate passes to cover its own deltaTime, with no cap. With fixedDeltaTime
            // 0.02, a 0.03 s frame gets two passes (steps 0 and 0.02), and a 1 s frame gets fifty.
            // Unity instead accumulates the leftover time, so 0.03 s frames alternate between one
            // and two passes, and it limits the catch-up by its maximum delta time.
            for (float step = 0f; step < deltaTime - 1E-6f; step += Time.fixedDeltaTime)
            {
                SendToAll("FixedUpdate");
                PhysicsStep?.Invoke();
            }
            Time.deltaTime = deltaTime;
            RunStarts();
            SendToAll("Update");
            ResumeCoroutines(false);
            RunInvokes();
            nextFrame.ForEach(a => a());
            Context.Run();
            SendToAll("LateUpdate");
            ResumeCoroutines(true);
            foreach (var due in _delayedDestroys.Where(d => Time.time >= d.Item2 - 1E-5f).ToList())
            {
                _delayedDestroys.Remove(due);
                QueueDestroy(due.Item1);
            }
            foreach (var obj in _toDestroy.ToList())
            {
                DestroyNow(obj);
            }
            _toDestroy.Clear();
        }

        /// <summary>Runs the action in the next frame, after Update.</summary>
        internal static void OnNextFrame(Action action) => _nextFrame.Add(action);
        #endregion

        #region Coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => _coroutines.RemoveAll(c => c.Owner == (object)owner);

        private static void Step(Coroutine c)
        {
            while (c.Stack.Count > 0)
            {
                IEnumerator top = c.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!moved)
                {
                    c.Stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.Stack.Push(nested);
                    continue;
                }
                c.Wait = top.Current;
                c.YieldFrame = frameCount;
                c.YieldTime = Time.time;
                return;
            }
            _coroutines.Remove(c);
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in _coroutines.ToList())
            {
                if (!_coroutines.Contains(c) || c.Owner.destroyed)
                {
                    _coroutines.Remove(c);
                    continue;
                }
                // Any other yielded value, a Coroutine from StartCoroutine included, resumes after
                // Update in the next frame in this stub. Unity waits for a yielded Coroutine to
                // finish before resuming.
                bool ready = c.Wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    WaitForSeconds w => !endOfFrame && Time.time - c.YieldTime >= w.Seconds - 1E-5f && frameCount > c.YieldFrame,
                    _ => !endOfFrame && frameCount > c.YieldFrame
                };
                if (ready)
                {
                    Step(c);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _invokes.Add(new InvokeCall { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (var call in _invokes.ToList())
            {
                if (call.Owner.destroyed)
                {
                    _invokes.Remove(call);
                    continue;
                }
                if (Time.time < call.Due - 1E-5f)
                {
                    continue;
                }
                if (call.Repeat > 0f)
                {
                    call.Due += call.Repeat;
                }
                else
                {
                    _invokes.Remove(call);
                }
                Send(call.Owner, call.Method);
            }
        }
        #endregion

        #region Destroy
        internal static void QueueDestroy(Object obj, float delay)
        {
            _delayedDestroys.Add((obj, Time.time + delay));
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !_toDestroy.Contains(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                // Every OnDestroy runs while the whole hierarchy can still be reached, as in Unity.
                var hierarchy = go.Hierarchy().Reverse().ToList();
                foreach (var g in hierarchy)
                {
                    g.components.ToList().ForEach(SendDestroyMessages);
                }
                foreach (var g in hierarchy)
                {
                    g.components.ForEach(c => c.destroyed = true);
                    g.destroyed = true;
                    _objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            SendDestroyMessages(c);
            c.destroyed = true;
        }

        private static void SendDestroyMessages(Component c)
        {
            if (c is MonoBehaviour b && !b.destroyed)
            {
                Disable(b);
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
                StopCoroutines(b);
                _behaviours.Remove(b);
            }
        }
        #endregion
    }
}
