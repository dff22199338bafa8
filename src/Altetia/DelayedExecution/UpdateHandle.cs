/*
 * Provides a per-frame event hub as a Unity component and uses it to run delayed and repeating
 * calls. Create builds a GameObject under one shared parent that persists across scene loads, then
 * attaches the handle. Unity's Update, LateUpdate and FixedUpdate dispatch the matching events.
 * Each CallLater method creates a DelayedCall with an ID from a counter shared by all handles,
 * stores it in m_ActiveDC and starts it, so it subscribes to OnUpdate. The call removes itself
 * through DelayedCallComplete when done or cancelled. Disposing the handle clears all events and
 * disposes every active call.
 */
using System;
using System.Collections.Generic;
using Altetia.Core;
using UnityEngine;

namespace Altetia.DelayedExecution
{
    public class UpdateHandle : KMonoBehaviour
    {
        private const uint FIRST_CALL_ID = 1;
        private static Transform sz_UpdateHandleCollectionTransform;
        /// <summary>
        /// Static, so all handles draw IDs from one counter; starting at 1 keeps issued IDs apart
        /// from the 0 that the CallLater methods return on a disposed handle.
        /// </summary>
        private static uint sz_CallID = FIRST_CALL_ID;
        private Dictionary<uint, DelayedCall> m_ActiveDC = new Dictionary<uint, DelayedCall>();

        public static UpdateHandle Create(string _identifier)
        {
            // The parent object is made once and kept across scene loads, so handles parented to
            // it survive them too.
            if(sz_UpdateHandleCollectionTransform == null)
            {
                GameObject go = new GameObject("[Update Handles]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                sz_UpdateHandleCollectionTransform = go.transform;
            }
            GameObject handleGameObj = new GameObject("[UH] - " + _identifier);
            UpdateHandle handle = handleGameObj.AddComponent<UpdateHandle>();
            handleGameObj.transform.parent = sz_UpdateHandleCollectionTransform;
            return handle;
        }

        public event EventHandler OnPreUpdate;
        public event EventHandler OnUpdate;
        public event EventHandler OnLateUpdate;
        public event EventHandler OnFixedUpdate;

        protected override void DisposeSelf()
        {
            OnPreUpdate = null;
            OnUpdate = null;
            OnLateUpdate = null;
            OnFixedUpdate = null;
            if(m_ActiveDC != null)
            {
                // Copies the calls first because each Dispose reaches DelayedCallComplete, which
                // removes entries from m_ActiveDC and would break a foreach over it.
                List<DelayedCall> calls = new List<DelayedCall>(m_ActiveDC.Count);
                foreach(KeyValuePair<uint, DelayedCall> kvp in m_ActiveDC)
                {
                    calls.Add(kvp.Value);
                }
                for(int i = 0, n = calls.Count; i < n; ++i)
                {
                    calls[i].Dispose();
                }
                m_ActiveDC.Clear();
                m_ActiveDC = null;
            }
            base.DisposeSelf();
        }

        public UpdateHandle AddOnPreUpdateCallback(EventHandler _callback)
        {
            this.OnPreUpdate += _callback;
            return this;
        }

        public UpdateHandle AddOnUpdateCallback(EventHandler _callback)
        {
            this.OnUpdate += _callback;
            return this;
        }

        public UpdateHandle AddOnLateUpdateCallback(EventHandler _callback)
        {
            this.OnLateUpdate += _callback;
            return this;
        }

        public UpdateHandle AddOnFixedUpdateCallback(EventHandler _callback)
        {
            this.OnFixedUpdate += _callback;
            return this;
        }

        private void Update()
        {
            // Pre-update listeners run before OnUpdate listeners, which include every active
            // DelayedCall, within the same frame.
            OnPreUpdate.Dispatch(this);
            OnUpdate.Dispatch(this);
        }

        private void LateUpdate()
        {
            OnLateUpdate.Dispatch(this);
        }

        private void FixedUpdate()
        {
            OnFixedUpdate.Dispatch(this);
        }

        public uint CallLaterSeconds(float _seconds, Action _callback)
        {
            if (IsDisposed) return 0;
            // The call is registered before it starts, so it is already tracked when it subscribes
            // to OnUpdate.
            DelayedCall dc = new DelayedCall(this, sz_CallID++);
            m_ActiveDC.Add(dc.ID, dc);
            dc.StartSeconds(_seconds, _callback);
            return dc.ID;
        }

        public uint CallLaterEverySeconds(float _intervalSeconds, Action _callback, uint _loops = 0)
        {
            if (IsDisposed) return 0;
            DelayedCall dc = new DelayedCall(this, sz_CallID++);
            m_ActiveDC.Add(dc.ID, dc);
            dc.StartEverySeconds(_intervalSeconds, _callback, _loops);
            return dc.ID;
        }

        public uint CallLaterFrames(uint _frames, Action _callback)
        {
            if (IsDisposed) return 0;
            DelayedCall dc = new DelayedCall(this, sz_CallID++);
            m_ActiveDC.Add(dc.ID, dc);
            dc.StartFrames(_frames, _callback);
            return dc.ID;
        }

        public uint CallLaterEveryFrames(uint _frames, Action _callback, uint _loops = 0)
        {
            if (IsDisposed) return 0;
            DelayedCall dc = new DelayedCall(this, sz_CallID++);
            m_ActiveDC.Add(dc.ID, dc);
            dc.StartEveryFrames(_frames, _callback, _loops);
            return dc.ID;
        }

        public void CancelCall(uint _id)
        {
            if(IsDisposed) return;
            // Unknown or already completed IDs are ignored; Cancel removes the entry itself
            // through DelayedCallComplete.
            if (m_ActiveDC.ContainsKey(_id))
            {
                DelayedCall dc = m_ActiveDC[_id];
                dc.Cancel();
            }
        }

        internal void DelayedCallComplete(DelayedCall _dc)
        {
            // Tolerates the dictionary having been released during disposal and IDs already
            // removed, since a call can report completion more than once, for example Cancel after
            // Execute.
            if(m_ActiveDC != null && m_ActiveDC.ContainsKey(_dc.ID))
            {
                m_ActiveDC.Remove(_dc.ID);
            }
        }
    }
}
