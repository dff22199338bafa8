/*
 * Drives a spinnable prize wheel from a button press and a per-frame update handle. The
 * constructor clones a template item once per data entry, rotates each clone to the centre of its
 * slot, turns the wheel to a random slot and hooks the button's down and up events. A press starts
 * a per-frame drag that turns the wheel with the pointer and records the last frame's change as
 * spin speed. On release above the threshold, the wheel turns at a constant rate while the prize
 * command runs. When the command completes, a tween carries the wheel to the prize slot plus two
 * full turns, after which CorrectSpin snaps the wheel exactly onto the slot and raises OnSpinEnd.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

using DRAVAVAN.Lotto.Controls;
using Altetia.Core;
using Altetia.UGUI.Controls;
using Altetia.Command;
using Altetia.DelayedExecution;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class PrizeWheelControl
    {
        public event EventHandler OnSpinStart;
        public event EventHandler OnSpinEnd;

        /// <summary>
        /// Working rotation shared by the drag and constant-spin handlers; each frame it is written
        /// back to the wheel.
        /// </summary>
        Vector3 m_EulerAngle = new Vector3();

        /// <summary>
        /// Degrees per frame. The drag sets it and the release check reads it; it then stays at 10
        /// during the constant spin. It keeps its last value between drags, so a release before any
        /// drag frame runs compares the previous value, and the initial 10 exceeds the threshold.
        /// </summary>
        float m_WheelSpinSpeed = 10f;
        float m_WheelSpinThreshold = 1f;
        /// <summary>
        /// Tween duration per degree turned: 200 degrees take one second.
        /// </summary>
        float m_TimePerDegree = 0.005f;

        List<PrizeWheelItem> m_WheelItems = new List<PrizeWheelItem>();

        RectTransform m_Wheel;
		InvisibleButton m_Button;
		Vector3 m_WheelCenter;

		IGetPrizeCommand m_GetSpinPrizeCommand;

        float m_MouseStartAngle;
        float m_WheelRotationStart;

        int m_PrizeIndex;
        int m_TotalItems;

        /// <summary>
        /// Re-entry guard: set by SpinWheel and cleared only by CorrectSpin.
        /// </summary>
        bool m_IsSpinning;

        UpdateHandle m_UpdateHandle;

        public PrizeWheelControl(RectTransform wheel, InvisibleButton button, Vector3 center, PrizeWheelItem wheelItem, List<PrizeWheelItemDataVO> data, IGetPrizeCommand onSpinStartCommand)
        {
            m_Wheel = wheel;
            m_Button = button;
            m_WheelCenter = center;
            m_GetSpinPrizeCommand = onSpinStartCommand;

            // Clones are created while the template is still active and are parented beside it, so
            // they keep its active state when it is hidden afterwards.
            m_WheelItems.Clear();

            m_UpdateHandle = UpdateHandle.Create("Prize Wheel Control");

            var e = data.GetEnumerator();
            m_TotalItems = data.Count;

            int _i = 0;

            while (e.MoveNext())
            {
                PrizeWheelItem item = UnityEngine.Object.Instantiate(wheelItem);
                item.transform.SetParent(wheelItem.transform.parent, false);
                item.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,
                    GetRotationFromIndex(_i++, m_TotalItems)));
                item.Data = e.Current;
                m_WheelItems.Add(item);
            }

            // Random.Range with int arguments excludes the upper bound, so the starting slot is a
            // valid index from 0 to Count-1.
            m_Wheel.eulerAngles = new Vector3(0f, 0f, GetPrizeIndexRotation(UnityEngine.Random.Range(0, m_WheelItems.Count)));

            wheelItem.gameObject.SetActive(false);

            m_Button.OnDown += HandleSpinBtnOnDown;
            m_Button.OnUp += HandleSpinBtnOnUp;
        }

        /// <summary>
        /// Pre-spin run by the intro. It turns to a random slot plus one full turn and disables the
        /// button until the tween completes. It does not set the spinning flag or raise either
        /// event.
        /// </summary>
        public void IntroSpin()
        {
            m_Button.enabled = false;

            float _fromAngle;
            float _toAngle;
            float _spinAmount = 360f;

            _fromAngle = m_Wheel.eulerAngles.z;
            _toAngle = GetRotationDelta(GetPrizeIndexRotation(UnityEngine.Random.Range(0, m_WheelItems.Count)), _fromAngle) + _spinAmount;

            float _duration = _toAngle * m_TimePerDegree;

            DG.Tweening.ShortcutExtensions.DOLocalRotate(m_Wheel, new Vector3(0, 0, _toAngle), _duration, DG.Tweening.RotateMode.WorldAxisAdd).
                SetEase(DG.Tweening.Ease.OutQuad).OnComplete(HandleRotateTweenOnComplete);
        }

        /// <summary>
        /// Records the pointer angle and wheel angle at the press, so the drag can apply only the
        /// angle change since then. The y value is negated here and in the drag handler so both use
        /// the same convention.
        /// </summary>
        void HandleSpinBtnOnDown(object sender, UGUIInteractionEventArgs e)
        {
            var _mousePos = new Vector2(Input.mousePosition.x, -Input.mousePosition.y);
            m_MouseStartAngle = GetAngle(m_WheelCenter, _mousePos);
            m_WheelRotationStart = m_Wheel.eulerAngles.z;
            m_EulerAngle.Set(0f, 0f, m_WheelRotationStart);

            m_UpdateHandle.OnUpdate += HandleWheelDragOnUpdate;
        }

        /// <summary>
        /// Only a positive last-frame change above 1 degree starts a spin; a backward drag leaves
        /// the wheel where it was dropped.
        /// </summary>
        void HandleSpinBtnOnUp(object sender, UGUIInteractionEventArgs e)
        {
            m_UpdateHandle.OnUpdate -= HandleWheelDragOnUpdate;

            if (m_WheelSpinSpeed > m_WheelSpinThreshold)
            {   
                m_WheelSpinSpeed = 10f;
                SpinWheel();

                OnSpinStart.Dispatch(this);
            }
        }

        /// <summary>
        /// Sets the wheel to its start angle plus the pointer's angular change since the press,
        /// then stores this frame's change as the spin speed.
        /// </summary>
        void HandleWheelDragOnUpdate(object sender, EventArgs e)
        {
            var _startAngle = m_EulerAngle.z;

            var _mousePos = new Vector2(Input.mousePosition.x, -Input.mousePosition.y);
            m_EulerAngle.Set(0f, 0f, m_WheelRotationStart + GetAngle(m_WheelCenter, _mousePos) - m_MouseStartAngle);

            m_Wheel.eulerAngles = m_EulerAngle;

            m_WheelSpinSpeed = m_EulerAngle.z - _startAngle;
        }

        void HandleWheelSpinOnUpdate(object sender, EventArgs e)
        {
            m_EulerAngle.Set(0f, 0f, m_EulerAngle.z + m_WheelSpinSpeed);

            m_Wheel.eulerAngles = m_EulerAngle;
        }

        /// <summary>
        /// Disables the button and starts the constant-rate spin, then runs the prize command. Its
        /// completion handler ends the constant spin.
        /// </summary>
        void SpinWheel()
        {
            if (m_IsSpinning) return;

            m_IsSpinning = true;

            m_Button.enabled = false;

            m_UpdateHandle.OnUpdate += HandleWheelSpinOnUpdate;

            m_GetSpinPrizeCommand.OnComplete += HandleGetSpinPrizeCommandOnComplete;

            m_GetSpinPrizeCommand.Execute();
        }

        /// <summary>
        /// The handler is detached and the command reset so the same instance can run again on the
        /// next spin.
        /// </summary>
        void HandleGetSpinPrizeCommandOnComplete(object sender, EventArgs e)
        {
            m_PrizeIndex = m_GetSpinPrizeCommand.PrizeIndex;

            m_GetSpinPrizeCommand.OnComplete -= HandleGetSpinPrizeCommandOnComplete;
            m_GetSpinPrizeCommand.Reset();

            // The constant-rate update is stopped first so that it and the tween do not both write
            // the rotation.
            m_UpdateHandle.OnUpdate -= HandleWheelSpinOnUpdate;

            float _fromAngle;
            float _toAngle;
            float _spinAmount = 720f;

            _fromAngle = m_Wheel.localRotation.eulerAngles.z;
            // Example with 16 slots: prize 0 sits at 191.25; from 300 the forward delta is 251.25,
            // plus 720 gives 971.25 degrees over about 4.86 seconds.
            _toAngle = GetRotationDelta(GetPrizeIndexRotation(m_PrizeIndex), _fromAngle) + _spinAmount;

            float _duration = _toAngle * m_TimePerDegree;

			// WorldAxisAdd makes the z value an amount added to the current rotation rather than a
			// target angle; OutQuad slows the wheel toward the end.
			DG.Tweening.ShortcutExtensions.DOLocalRotate(m_Wheel, new Vector3(0, 0, _toAngle), _duration, DG.Tweening.RotateMode.WorldAxisAdd).
                SetEase(DG.Tweening.Ease.OutQuad).OnComplete(HandleRotateTweenOnComplete);

            // Runs 0.05 seconds after the tween ends. The tween's own completion has already
            // re-enabled the button, while the spinning flag still blocks a new spin until this
            // call clears it.
            m_UpdateHandle.CallLaterSeconds(_duration + 0.05f, CorrectSpin);
        }

        /// <summary>
        /// Snaps the wheel to the exact slot angle, clears the spinning flag and raises OnSpinEnd.
        /// </summary>
        void CorrectSpin()
        {
            m_IsSpinning = false;
            m_Wheel.eulerAngles = new Vector3(0f, 0f, GetPrizeIndexRotation(m_PrizeIndex));

            OnSpinEnd.Dispatch(this);
        }

        /// <summary>
        /// Adds a half turn to the slot angle; for example, slot 0 of 16 gives 191.25.
        /// </summary>
        float GetPrizeIndexRotation(int index)
        {
            return 180f + GetRotationFromIndex(index, m_TotalItems);
        }

        /// <summary>
        /// Adds whole turns to the first argument until it reaches the second, then returns the
        /// difference. Callers pass the target first and the current angle second, so the result is
        /// the forward distance from the current angle to the target.
        /// </summary>
        float GetRotationDelta(float fromAngle, float toAngle)
        {
            while (fromAngle < toAngle) fromAngle += 360;
            return fromAngle - toAngle;
        }

        /// <summary>
        /// Returns the centre of a slot: with 16 slots each is 22.5 degrees wide, so index 0 gives
        /// 11.25 and index 3 gives 78.75.
        /// </summary>
        float GetRotationFromIndex(int index, int total)
        {
            float iteration = 360f / total;

            return (index + 1) * iteration - iteration * 0.5f;
        }

        void HandleRotateTweenOnComplete()
        {
            m_Button.enabled = true;
        }

        /// <summary>
        /// Returns the direction from p2 to p1 in degrees, from -180 to 180, using Atan2.
        /// </summary>
        float GetAngle(Vector2 p1, Vector2 p2)
        {
            Vector2 _ang = p1 - p2;
            float _angle = Mathf.Atan2(_ang.y, _ang.x) * Mathf.Rad2Deg;

            return _angle;
        }
    }
}
