/*
 * Shows a shared loading overlay and keeps it up while any caller still holds a show request,
 * counted in m_ShowRequests. The first ShowLoader turns on the visuals, sets the label, resets the
 * balls, starts their endless swing, and subscribes a per-frame progress handler when a progress
 * function is given; later calls only queue their callback, which runs one frame later. HideLoader
 * decrements the count, and at zero it hides the visuals, unsubscribes the progress handler,
 * resets the balls and runs the queued hide callbacks. InitAfterPrefabLoadComplete must run before
 * either call, because it sets m_Content.
 */
namespace DRAVAVAN.Lotto.UI
{
    using DG.Tweening;
    using System;
    using System.Collections.Generic;
    using Altetia.DelayedExecution;
    using UnityEngine.UI;
    using UnityEngine;
    using Util;

    public class GenericLoaderController : BaseLottoUGUIController
    {
        /// <summary>
        /// Swing angle given to the first ball as -45 and to the last ball as +45 in
        /// ShowLoaderEndless; SHADOW_DISTANCE takes the same sign.
        /// </summary>
        private const float BALL_ROTATION = 45;
        private const float SHADOW_DISTANCE = 53;

        public List<Action> m_OnShowLoaderCallbacks;

        public List<Action> m_OnHideLoaderCallbacks;

        public List<Func<float>> m_OnProgressCallbacks;

        private int m_ShowRequests;

        private GenericLoaderContent m_Content;

        private UpdateHandle m_UpdateHandle;

        private Func<float> m_ProgressUpdateFunction;

        private string m_Message;

        /// <summary>
        /// Cached from the content list; the final index picks the ball that swings second in each
        /// loop, and it is -1 when the list is empty.
        /// </summary>
        private int m_BallElementCount;
        private int m_BallElementFinalIndex;

        public GenericLoaderController()
            : base("UGUI LOADER", "GenericLoader_KProc.prefab", new string[] { "LibraryGenericLoaderAssets" })
        {
            this.m_ShowRequests = 0;
            this.m_UpdateHandle = UpdateHandle.Create("Generic Loader");
            
            this.m_OnShowLoaderCallbacks = new List<Action>();
            this.m_OnHideLoaderCallbacks = new List<Action>();
        }

        /// <summary>
        /// True while at least one ShowLoader call has not yet been matched by a HideLoader.
        /// </summary>
        public bool IsShown
        {
            get
            {
                return this.m_ShowRequests > 0;
            }
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();
            this.m_Content = this.GetContent<GenericLoaderContent>();

            Vector3 fullscreenScale = AspectRatioUtil.GetFullScale();
            this.m_Content.Visuals.localScale = fullscreenScale;

            // The overlay starts hidden, and ShowLoader turns these three objects on for the first
            // request.
            this.m_Content.Visuals.gameObject.SetActive(false);
            this.m_Content.TK2DBlocker.gameObject.SetActive(false);
            this.m_Content.Background.gameObject.SetActive(false);

            this.m_BallElementCount = this.m_Content.BallElements.Count;
            this.m_BallElementFinalIndex = this.m_BallElementCount - 1;
            this.ResetBallElements();
        }

        private Sequence AnimateBall(int index, float direction, float shadowDistance)
        {
            return this.m_Content.BallElements[index].Animate(direction, shadowDistance);
        }

        /// <summary>
        /// Swings the first ball, then the last ball the other way, then calls itself from the last
        /// tween's completion, so the swing repeats for as long as each sequence completes.
        /// </summary>
        private void ShowLoaderEndless()
        {
            this.AnimateBall(0, -BALL_ROTATION, -SHADOW_DISTANCE)
                .OnComplete(() =>
            {
                this.AnimateBall(this.m_BallElementFinalIndex, BALL_ROTATION, SHADOW_DISTANCE)
                .OnComplete(() =>
                {
                    this.ShowLoaderEndless();
                });
            });
        }

        public void ShowLoader(string _message, Action _onShowLoaderCallback, Func<float> _progressUpdateFunction = null)
        {
            Debug.Log("SHOWING LOADER " + this.m_ShowRequests);

            // The message and progress function are overwritten on every call, but the label is
            // set directly only on the first request; a later message shows up only through the
            // progress handler.
            this.m_Message = _message;

            if (_onShowLoaderCallback != null)
            {
                this.m_OnShowLoaderCallbacks.Add(_onShowLoaderCallback);
            }

            this.m_ProgressUpdateFunction = _progressUpdateFunction;

            ++this.m_ShowRequests;

            // A nested request leaves the running overlay as it is and runs the show callbacks one
            // frame later instead of at once.
            if (this.m_ShowRequests > 1)
            {
                this.m_UpdateHandle.CallLaterFrames(1, this.HandleOnShowLoaderComplete);
                return;
            }

            this.m_Content.Visuals.gameObject.SetActive(true);
            this.m_Content.TK2DBlocker.gameObject.SetActive(true);
            this.m_Content.Background.gameObject.SetActive(true);

            this.m_Content.LoadingLabel.text = this.m_Message;
            this.ResetBallElements();
            this.ShowLoaderEndless();

            if (this.m_ProgressUpdateFunction != null)
            {
                // The handler is subscribed only when the first request brings a function; a later
                // request that passes null makes it return early while it stays subscribed.
                this.m_UpdateHandle.OnUpdate += this.HandleUpdateLoaderProgress;
            }

            this.HandleOnShowLoaderComplete();
        }

        private void HandleUpdateLoaderProgress(object sender, EventArgs e)
        {
            if (this.m_ProgressUpdateFunction == null)
            {
                return;
            }

            // Progress is read as 0 to 1. Example: 0.456 shows "message 46%", because N0 rounds to
            // a whole number, and it lights balls 0 and 1, since 45.6 passes 19.999 and 39.999.
            float progress = this.m_ProgressUpdateFunction();

            this.m_Content.LoadingLabel.text = this.m_Message + " " + (progress * 100f).ToString("N0") + "%";

            float val = progress * 100f;

            // The thresholds sit just below 20, 40, 60 and 80, so a progress of exactly 0.2, 0.4
            // and so on still counts when float rounding lands slightly under the whole number.
            // These fixed indices need at least four ball elements.
            if (val > 19.999f)
            {
                this.m_Content.BallElements[0].SetEnabledFinal();
            }
            if (val > 39.999f)
            {
                this.m_Content.BallElements[1].SetEnabledFinal();
            }
            if (val > 59.999f)
            {
                this.m_Content.BallElements[2].SetEnabledFinal();
            }
            if (val > 79.999f)
            {
                this.m_Content.BallElements[3].SetEnabledFinal();
            }
            // At 100% every ball is set, including any beyond the fourth.
            if (val >= 100f)
            {
                for (int index = 0; index < this.m_BallElementCount; index++)
                {
                    this.m_Content.BallElements[index].SetEnabledFinal();
                }
            }
        }

        public void HideLoader(Action _onHideCallback = null, bool _forceHide = false)
        {
            Debug.Log("HIDING LOADER " + this.m_ShowRequests);

            if (_onHideCallback != null)
            {
                this.m_OnHideLoaderCallbacks.Add(_onHideCallback);
            }

            // Count trace: with 2 requests, HideLoader(null, true) drops to 1, the force sets it
            // to 0, and the overlay hides; without the force it stays shown at 1.
            --this.m_ShowRequests;

            if (this.m_ShowRequests > 0)
            {
                if (_forceHide)
                {
                    this.m_ShowRequests = 0;
                }
            }

            if (this.m_ShowRequests == 0)
            {
                this.m_Content.Visuals.gameObject.SetActive(false);
                this.m_Content.TK2DBlocker.gameObject.SetActive(false);
                this.m_Content.Background.gameObject.SetActive(false);

                this.HandleOnHideLoaderComplete();
            }
            else if (this.m_ShowRequests <= 0)
            {
                // A hide with no open request takes the count below zero; it is set back to 0
                // without hiding, and any callback passed stays queued until the count next
                // reaches zero.
                this.m_ShowRequests = 0;
            }
        }

        private void HandleOnShowLoaderComplete()
        {
            Debug.Log("LOADER _ SHOW COMPLETE");

            {
                List<Action> callbacks = new List<Action>(this.m_OnShowLoaderCallbacks);
                this.m_OnShowLoaderCallbacks.Clear();
                int index, total = callbacks.Count;
                for (index = 0; index < total; ++index)
                {
                    Action action = callbacks[index];
                    if (action != null)
                    {
                        action();
                        // The list is emptied before the callbacks run, so a callback added
                        // during this loop stays queued for the next completion.
                        callbacks[index] = null;
                    }
                }
            }
        }

        private void HandleOnHideLoaderComplete()
        {
            Debug.Log("LOADER _ HIDE COMPLETE");

            // Unsubscribing is harmless when no progress handler was added.
            this.m_UpdateHandle.OnUpdate -= this.HandleUpdateLoaderProgress;
            this.ResetBallElements();

            {
                int index, total = this.m_OnHideLoaderCallbacks.Count;
                for (index = 0; index < total; ++index)
                {
                    Action action = this.m_OnHideLoaderCallbacks[index];
                    if (action != null)
                    {
                        action();
                        this.m_OnHideLoaderCallbacks[index] = null;
                    }
                }
            }

            this.m_OnHideLoaderCallbacks.Clear();
        }

        private void ResetBallElements()
        {
            for (int index = 0; index < this.m_Content.BallElements.Count; ++index)
            {
                this.m_Content.BallElements[index].Reset();
            }
        }

        /// <summary>
        /// Queued callbacks are dropped here without being called.
        /// </summary>
        protected override void DisposeSelf()
        {
            this.m_OnHideLoaderCallbacks.Clear();
            this.m_OnShowLoaderCallbacks.Clear();

            if (this.m_UpdateHandle != null)
            {
                this.m_UpdateHandle.Dispose();
                this.m_UpdateHandle = null;
            }

            this.m_Content = null;

            base.DisposeSelf();
        }
    }
}
