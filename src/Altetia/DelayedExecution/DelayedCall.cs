/*
 * Schedules one callback on an UpdateHandle's OnUpdate event, either once after a number of
 * seconds or frames, or repeatedly at such an interval. Each Start method stores its timing state
 * and subscribes the matching handler. On each update that handler checks elapsed time or counts
 * frames down, then calls Execute or ExecuteEvery. Those unsubscribe and report back through
 * DelayedCallComplete when the schedule ends, and Cancel does the same at any time. The Start
 * methods share m_Callback and the timing fields, so each instance holds a single schedule.
 */
using System;
using UnityEngine;

namespace Altetia.DelayedExecution
{
    internal class DelayedCall : IDisposable
    {
        /// <summary>
        /// Key under which the owning UpdateHandle tracks this call in its active-call dictionary.
        /// </summary>
        public uint ID;
        float m_Seconds;
        Action m_Callback;
        float m_StartTime;
        uint m_Frames;
        uint m_InitialFrames;
        uint m_Loops;
        UpdateHandle m_UpdateHandle;

        internal DelayedCall(UpdateHandle _updateHandle, uint _id)
        {
            ID = _id;
            m_UpdateHandle = _updateHandle;
        }

        internal void StartSeconds(float _seconds, Action _callback)
        {
            m_Seconds = _seconds;
            m_Callback = _callback;
            // Unscaled real time, so changing Time.timeScale does not stretch or shrink the delay.
            m_StartTime = Time.realtimeSinceStartup;
            m_UpdateHandle.OnUpdate += this.HandleOnUpdateSeconds;
        }

        void HandleOnUpdateSeconds(object sender, EventArgs e)
        {
            float delta = Time.realtimeSinceStartup - m_StartTime;
            if(delta >= m_Seconds)
            {
                Execute();
            }
        }

        internal void StartEverySeconds(float _seconds, Action _callback, uint _loops)
        {
            m_Seconds = _seconds;
            m_Callback = _callback;
            m_StartTime = Time.realtimeSinceStartup;
            m_Loops = _loops;
            m_UpdateHandle.OnUpdate += this.HandleOnUpdateEverySeconds;
        }

        void HandleOnUpdateEverySeconds(object sender, EventArgs e)
        {
            float delta = Time.realtimeSinceStartup - m_StartTime;
            if(delta >= m_Seconds)
            {
                // Advancing the start by one interval instead of resetting it to now keeps the
                // schedule from drifting: with 0.5 s from 10.0, an update at 10.6 fires and moves
                // the start to 10.5, so the next fire comes at the first update at or after 11.0.
                m_StartTime += m_Seconds;
                ExecuteEvery();
            }
        }

        internal void StartFrames(uint _frames, Action _callback)
        {
            m_Frames = _frames;
            m_Callback = _callback;
            m_UpdateHandle.OnUpdate += this.HandleOnUpdateFrames;
        }

        void HandleOnUpdateFrames(object sender, EventArgs e)
        {
            // Counts down once per update before testing, so StartFrames(3) fires on the third
            // update after it starts.
            --m_Frames;
            if(m_Frames == 0)
            {
                Execute();
            }
        }

        internal void StartEveryFrames(uint _frames, Action _callback, uint _loops)
        {
            m_InitialFrames = _frames;
            m_Frames = _frames;
            m_Callback = _callback;
            m_Loops = _loops;
            m_UpdateHandle.OnUpdate += this.HandleOnUpdateEveryFrames;
        }

        void HandleOnUpdateEveryFrames(object sender, EventArgs e)
        {
            --m_Frames;
            if(m_Frames == 0)
            {
                // Reloads the count so the next fire comes the same number of updates later.
                m_Frames = m_InitialFrames;
                ExecuteEvery();
            }
        }

        void Execute()
        {
            // Execute serves both the seconds and frame modes, so it removes both one-shot
            // handlers; removing a handler that was never added has no effect.
            m_UpdateHandle.OnUpdate -= this.HandleOnUpdateSeconds;
            m_UpdateHandle.OnUpdate -= this.HandleOnUpdateFrames;
            if(m_Callback != null)
            {
                // Clears the field before invoking, so this path runs the callback at most once.
                Action cb = m_Callback;
                m_Callback = null;
                cb();
            }
            if(m_UpdateHandle != null)
            {
                m_UpdateHandle.DelayedCallComplete(this);
            }
        }

        void ExecuteEvery()
        {
            if(m_Callback != null)
            {
                m_Callback();
            }
            // A loop count of 0 means repeat until cancelled; otherwise each fire decrements it,
            // and the fire that reaches 0 unsubscribes and releases the call.
            if(m_Loops > 0)
            {
                --m_Loops;
                if(m_Loops == 0)
                {
                    m_Callback = null;
                    if(m_UpdateHandle != null)
                    {
                        m_UpdateHandle.OnUpdate -= this.HandleOnUpdateEverySeconds;
                        m_UpdateHandle.OnUpdate -= this.HandleOnUpdateEveryFrames;
                        m_UpdateHandle.DelayedCallComplete(this);
                    }
                }
            }
        }

        public void Cancel()
        {
            // Detaching every handler and nulling the handle reference makes later Cancel or
            // Dispose calls do nothing beyond clearing the callback.
            if(m_UpdateHandle != null)
            {
                m_UpdateHandle.DelayedCallComplete(this);
                m_UpdateHandle.OnUpdate -= this.HandleOnUpdateSeconds;
                m_UpdateHandle.OnUpdate -= this.HandleOnUpdateFrames;
                m_UpdateHandle.OnUpdate -= this.HandleOnUpdateEverySeconds;
                m_UpdateHandle.OnUpdate -= this.HandleOnUpdateEveryFrames;
                m_UpdateHandle = null;
            }
            m_Callback = null;
        }

        #region IDisposable

        public void Dispose()
        {
            Cancel();
        }

        #endregion
    }

}
