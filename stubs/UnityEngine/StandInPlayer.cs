// Stand-in for the Unity player loop: runs frames of the scene (the one class Unity itself does not have).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene frame by frame as the Unity player does: Start, FixedUpdate, Update, Invoke,
    /// coroutines, LateUpdate, end-of-frame coroutines, then the destroys of the frame.
    /// Frames are paced at 60 per second on the real clock.
    /// </summary>
    public static partial class StandInPlayer
    {
        private const float FRAME_SECONDS = 1f / 60f;

        private static readonly List<GameObject> sz_SceneObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> sz_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> sz_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sz_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> sz_Invokes = new List<InvokeEntry>();
        private static readonly List<Object> sz_PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> sz_DelayedDestroy = new List<KeyValuePair<float, Object>>();
        private static float sz_LastFrameRealtime = -1f;

        private sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string MethodName;
            public float Time;
            public float RepeatRate;
        }

        /// <summary>Set once the program asked to quit (Application.Quit).</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame, first waiting for the frame's turn on the 60-per-second clock.</summary>
        public static void Step()
        {
            float now = Time.realtimeSinceStartup;
            // Before each frame, the sleep holds it until at least a sixtieth of a second after
            // the last one. It depends only on the fixed FRAME_SECONDS, whereas Unity's player
            // paces frames by vSync and Application.targetFrameRate.
            if (sz_LastFrameRealtime >= 0f && now < sz_LastFrameRealtime + FRAME_SECONDS)
            {
                Thread.Sleep((int)Math.Ceiling((sz_LastFrameRealtime + FRAME_SECONDS - now) * 1000f));
                now = Time.realtimeSinceStartup;
            }
            float unscaled = sz_LastFrameRealtime >= 0f ? Mathf.Min(now - sz_LastFrameRealtime, Time.maximumDeltaTime) : FRAME_SECONDS;
            sz_LastFrameRealtime = now;
            Time.BeginFrame(unscaled);
            Input.BeginFrame();

            for (int i = sz_DelayedDestroy.Count - 1; i >= 0; i--)
            {
                if (sz_DelayedDestroy[i].Key <= Time.time)
                {
                    AddPendingDestroy(sz_DelayedDestroy[i].Value);
                    sz_DelayedDestroy.RemoveAt(i);
                }
            }

            RunStarts();
            while (Time.NextFixedStep())
            {
                CallOnAll("FixedUpdate");
            }
            Time.EndFixedSteps();
            RunStarts();
            CallOnAll("Update");
            RunInvokes();
            RunCoroutines(false);
            CallOnAll("LateUpdate");
            RunCoroutines(true);
            RunPendingDestroys();
        }

        /// <summary>Runs frames for the given seconds of real time (at least one frame).</summary>
        public static void RunFor(float _seconds)
        {
            float end = Time.realtimeSinceStartup + _seconds;
            do
            {
                Step();
            }
            while (Time.realtimeSinceStartup < end);
        }

        /// <summary>Runs frames until _done answers true (checked before each frame) or _maxSeconds of
        /// real time have passed; returns whether _done was reached.</summary>
        public static bool RunUntil(Func<bool> _done, float _maxSeconds)
        {
            float end = Time.realtimeSinceStartup + _maxSeconds;
            while (true)
            {
                if (_done())
                {
                    return true;
                }
                if (Time.realtimeSinceStartup >= end)
                {
                    return false;
                }
                Step();
            }
        }

        /// <summary>Destroys every scene object at once and drops all scheduled work, for a clean start.</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 4; pass++)
            {
                GameObject[] roots = Array.FindAll(SceneObjects(), go => go.m_Transform.m_Parent == null);
                if (roots.Length == 0)
                {
                    break;
                }
                foreach (GameObject go in roots)
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in sz_SceneObjects)
            {
                go.m_Destroyed = true;
                go.m_Components.ForEach(c => c.m_Destroyed = true);
            }
            sz_SceneObjects.Clear();
            sz_Behaviours.Clear();
            sz_PendingStart.Clear();
            sz_Coroutines.Clear();
            sz_Invokes.Clear();
            sz_PendingDestroy.Clear();
            sz_DelayedDestroy.Clear();
            Input.Clear();
            Time.timeScale = 1f;
            QuitRequested = false;
        }

        internal static void RegisterSceneObject(GameObject _go)
        {
            sz_SceneObjects.Add(_go);
        }

        /// <summary>The live scene objects (not destroyed, not templates), in creation order.</summary>
        internal static GameObject[] SceneObjects()
        {
            sz_SceneObjects.RemoveAll(go => go.m_Destroyed);
            return sz_SceneObjects.FindAll(go => go.IsInScene).ToArray();
        }

        private static void CallOnAll(string _message)
        {
            foreach (MonoBehaviour behaviour in sz_Behaviours.ToArray())
            {
                if (behaviour.m_Started && !behaviour.m_Destroyed && behaviour.isActiveAndEnabled)
                {
                    Messages.Call(behaviour, _message);
                }
            }
        }

        /// <summary>Start for each script that is active and enabled and has not started yet
        /// (again while Start methods add new scripts).</summary>
        private static void RunStarts()
        {
            for (int pass = 0; pass < 8 && sz_PendingStart.Count > 0; pass++)
            {
                bool ran = false;
                foreach (MonoBehaviour behaviour in sz_PendingStart.ToArray())
                {
                    if (behaviour.m_Destroyed)
                    {
                        sz_PendingStart.Remove(behaviour);
                        continue;
                    }
                    if (!behaviour.isActiveAndEnabled)
                    {
                        continue;
                    }
                    sz_PendingStart.Remove(behaviour);
                    behaviour.m_Started = true;
                    Messages.Call(behaviour, "Start");
                    ran = true;
                }
                if (!ran)
                {
                    break;
                }
            }
        }

        internal static void OnBehaviourAdded(MonoBehaviour _behaviour)
        {
            sz_Behaviours.Add(_behaviour);
            sz_PendingStart.Add(_behaviour);
            if (_behaviour.m_GameObject.activeInHierarchy)
            {
                AwakeAndEnable(_behaviour);
            }
        }

        /// <summary>Puts a cloned hierarchy (built off-scene) into the scene: Awake and OnEnable on its
        /// active scripts, Start before their first Update.</summary>
        internal static void MakeLive(GameObject _root)
        {
            Register(_root);
            if (_root.activeInHierarchy)
            {
                Activate(_root);
            }
        }

        private static void Register(GameObject _go)
        {
            _go.m_IsTemplate = false;
            sz_SceneObjects.Add(_go);
            foreach (Component component in _go.m_Components)
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    sz_Behaviours.Add(behaviour);
                    sz_PendingStart.Add(behaviour);
                }
            }
            foreach (Transform child in _go.m_Transform.m_Children)
            {
                Register(child.m_GameObject);
            }
        }

        /// <summary>Called after SetActive or SetParent: messages for the change of activeInHierarchy.</summary>
        internal static void OnActiveChanged(GameObject _go, bool _wasActive)
        {
            if (!_go.IsInScene || _go.activeInHierarchy == _wasActive)
            {
                return;
            }
            if (_wasActive)
            {
                Deactivate(_go);
            }
            else
            {
                Activate(_go);
            }
        }

        internal static void OnEnabledChanged(MonoBehaviour _behaviour)
        {
            if (_behaviour.m_GameObject == null || !_behaviour.m_GameObject.IsInScene || !_behaviour.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (_behaviour.m_Enabled)
            {
                AwakeAndEnable(_behaviour);
            }
            else
            {
                Disable(_behaviour);
            }
        }

        private static void Activate(GameObject _go)
        {
            foreach (Component component in _go.m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.m_Destroyed && _go.activeInHierarchy)
                {
                    AwakeAndEnable(behaviour);
                }
            }
            foreach (Transform child in _go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.activeInHierarchy)
                {
                    Activate(child.m_GameObject);
                }
            }
        }

        private static void Deactivate(GameObject _go)
        {
            foreach (Component component in _go.m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    Disable(behaviour);
                    StopCoroutines(behaviour, c => true);
                }
            }
            foreach (Transform child in _go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    Deactivate(child.m_GameObject);
                }
            }
        }

        private static void AwakeAndEnable(MonoBehaviour _behaviour)
        {
            if (!_behaviour.m_Awoken)
            {
                _behaviour.m_Awoken = true;
                Messages.Call(_behaviour, "Awake");
            }
            if (_behaviour.m_Enabled && !_behaviour.m_OnEnableCalled && !_behaviour.m_Destroyed && _behaviour.m_GameObject.activeInHierarchy)
            {
                _behaviour.m_OnEnableCalled = true;
                Messages.Call(_behaviour, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour _behaviour)
        {
            if (_behaviour.m_OnEnableCalled)
            {
                _behaviour.m_OnEnableCalled = false;
                Messages.Call(_behaviour, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object _obj, float _delay)
        {
            if (_delay > 0f)
            {
                sz_DelayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + _delay, _obj));
            }
            else
            {
                AddPendingDestroy(_obj);
            }
        }

        private static void AddPendingDestroy(Object _obj)
        {
            if (!sz_PendingDestroy.Contains(_obj))
            {
                sz_PendingDestroy.Add(_obj);
            }
        }

        private static void RunPendingDestroys()
        {
            for (int pass = 0; pass < 16 && sz_PendingDestroy.Count > 0; pass++)
            {
                Object[] batch = sz_PendingDestroy.ToArray();
                sz_PendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    if (!obj.m_Destroyed)
                    {
                        DestroyNow(obj);
                    }
                }
            }
        }

        /// <summary>Destroys at once: OnDisable, then OnDestroy on the scripts that woke, a parent's before its children's.</summary>
        internal static void DestroyNow(Object _obj)
        {
            if (_obj.m_Destroyed)
            {
                return;
            }
            GameObject go = _obj as GameObject;
            if (go != null)
            {
                bool live = go.IsInScene;
                if (live && go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                DestroyTree(go, live);
                Transform parent = go.m_Transform.m_Parent;
                if (parent != null)
                {
                    parent.m_Children.Remove(go.m_Transform);
                }
                return;
            }
            Component component = _obj as Component;
            if (component == null)
            {
                _obj.m_Destroyed = true;
                return;
            }
            if (component is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + component.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            bool inScene = component.m_GameObject.IsInScene;
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && inScene)
            {
                Disable(behaviour);
            }
            DestroyComponent(component, inScene);
            component.m_GameObject.m_Components.Remove(component);
        }

        private static void DestroyTree(GameObject _go, bool _live)
        {
            foreach (Component component in _go.m_Components.ToArray())
            {
                DestroyComponent(component, _live);
            }
            foreach (Transform child in _go.m_Transform.m_Children.ToArray())
            {
                DestroyTree(child.m_GameObject, _live);
            }
            _go.m_Destroyed = true;
        }

        private static void DestroyComponent(Component _component, bool _live)
        {
            MonoBehaviour behaviour = _component as MonoBehaviour;
            if (behaviour != null)
            {
                StopCoroutines(behaviour, c => true);
                if (_live && behaviour.m_Awoken)
                {
                    Messages.Call(behaviour, "OnDestroy");
                }
                sz_Behaviours.Remove(behaviour);
                sz_PendingStart.Remove(behaviour);
                sz_Invokes.RemoveAll(e => e.Target == behaviour);
            }
            _component.m_Destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine, string _methodName)
        {
            if (!_owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + _owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(_owner, _routine, _methodName);
            sz_Coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour _owner, Predicate<Coroutine> _match)
        {
            foreach (Coroutine coroutine in sz_Coroutines)
            {
                if (coroutine.m_Owner == _owner && !coroutine.m_Done && _match(coroutine))
                {
                    coroutine.m_Done = true;
                }
            }
        }

        private static void RunCoroutines(bool _endOfFrame)
        {
            foreach (Coroutine coroutine in sz_Coroutines.ToArray())
            {
                if (coroutine.m_Done || coroutine.WaitsForEndOfFrame != _endOfFrame)
                {
                    continue;
                }
                if (coroutine.m_Owner.m_Destroyed || !coroutine.m_Owner.m_GameObject.activeInHierarchy)
                {
                    coroutine.m_Done = true;
                    continue;
                }
                if (_endOfFrame || coroutine.IsReady())
                {
                    coroutine.Advance();
                }
            }
            sz_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void ScheduleInvoke(MonoBehaviour _target, string _methodName, float _time, float _repeatRate)
        {
            sz_Invokes.Add(new InvokeEntry { Target = _target, MethodName = _methodName, Time = Time.time + _time, RepeatRate = _repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour _target, string _methodName)
        {
            sz_Invokes.RemoveAll(e => e.Target == _target && (_methodName == null || e.MethodName == _methodName));
        }

        internal static bool IsInvoking(MonoBehaviour _target, string _methodName)
        {
            return sz_Invokes.Exists(e => e.Target == _target && (_methodName == null || e.MethodName == _methodName));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in sz_Invokes.ToArray())
            {
                if (!sz_Invokes.Contains(entry) || entry.Time > Time.time)
                {
                    continue;
                }
                if (entry.RepeatRate > 0f)
                {
                    entry.Time += entry.RepeatRate;
                }
                else
                {
                    sz_Invokes.Remove(entry);
                }
                System.Reflection.MethodInfo method = Messages.Find(entry.Target.GetType(), entry.MethodName, 0);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + entry.Target.GetType().Name + "." + entry.MethodName + " couldn't be called.");
                    continue;
                }
                Messages.Invoke(entry.Target, method, null);
            }
        }
    }
}
