// Stand-in for the touch screen and the device's keys: a tap on an object, through Input, the physics ray queries and the UI event handlers.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class StandInPlayer
    {
        /// <summary>
        /// The object a tap is pressing: Physics and Physics2D ray queries answer with its collider
        /// first until the press ends.
        /// </summary>
        internal static GameObject TapTarget { get; private set; }

        /// <summary>
        /// Taps the object as a finger would, over two frames that this runs itself. The pointer
        /// moves to the object's screen point (the centre of its rect, seen by its canvas's camera,
        /// or else by the lowest-depth camera whose culling mask holds its layer; with no camera the
        /// world point is the screen point). Frame 1: mouse button 0 goes down, then the pointer-down
        /// handlers of the object (or of its nearest parent that has any) run. Frame 2: the button
        /// goes up, then the pointer-up handlers of the pressed object run, and its click handlers
        /// when it is also the object's nearest click handler (as Unity's event system decides).
        /// </summary>
        public static void Tap(GameObject _target)
        {
            Swipe(_target, Vector2.zero);
        }

        /// <summary>
        /// A tap whose finger moves by _drag screen pixels before it lifts (the press stays on the
        /// object).
        /// </summary>
        public static void Swipe(GameObject _target, Vector2 _drag)
        {
            if (_target == null || !_target.activeInHierarchy)
            {
                throw new InvalidOperationException("Tap: " + (_target == null ? "the object" : _target.name) + " is not active in the scene.");
            }
            Vector3 screenPoint = ScreenPointOf(_target);
            Input.SetMousePosition(new Vector3(screenPoint.x, screenPoint.y, 0f));
            var eventData = new PointerEventData(EventSystem.current)
            {
                position = screenPoint,
                pressPosition = screenPoint,
                button = PointerEventData.InputButton.Left,
                clickCount = 1
            };

            TapTarget = _target;
            try
            {
                Input.SetMouseButton(0, true);
                Step();
                GameObject pressed = null;
                if (_target)
                {
                    pressed = ExecuteHierarchy<IPointerDownHandler>(_target, _handler => _handler.OnPointerDown(eventData))
                        ?? HandlerOf<IPointerClickHandler>(_target);
                }
                eventData.pointerPress = pressed;

                Input.SetMousePosition(new Vector3(screenPoint.x + _drag.x, screenPoint.y + _drag.y, 0f));
                Input.SetMouseButton(0, false);
                Step();
                if (pressed)
                {
                    Execute<IPointerUpHandler>(pressed, _handler => _handler.OnPointerUp(eventData));
                    if (_target && pressed == HandlerOf<IPointerClickHandler>(_target))
                    {
                        Execute<IPointerClickHandler>(pressed, _handler => _handler.OnPointerClick(eventData));
                    }
                }
            }
            finally
            {
                TapTarget = null;
            }
        }

        /// <summary>
        /// Presses a device key (the back button is Escape) for the one frame that this runs.
        /// </summary>
        public static void PressKey(KeyCode _key)
        {
            Input.PressKey(_key);
            Step();
        }

        private static Vector3 ScreenPointOf(GameObject _target)
        {
            var rect = _target.transform as RectTransform;
            Vector3 world = rect != null ? rect.TransformPoint(rect.rect.center) : _target.transform.position;
            Canvas canvas = _target.GetComponentInParent<Canvas>();
            Camera camera = canvas != null ? canvas.worldCamera : Camera.For(_target);
            return camera != null ? camera.WorldToScreenPoint(world) : world;
        }

        /// <summary>
        /// The object itself or its nearest parent with an active handler of the kind.
        /// </summary>
        private static GameObject HandlerOf<T>(GameObject _target) where T : class, IEventSystemHandler
        {
            for (Transform t = _target.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Length > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static GameObject ExecuteHierarchy<T>(GameObject _target, Action<T> _call) where T : class, IEventSystemHandler
        {
            GameObject handler = HandlerOf<T>(_target);
            if (handler != null)
            {
                Execute(handler, _call);
            }
            return handler;
        }

        private static void Execute<T>(GameObject _gameObject, Action<T> _call) where T : class, IEventSystemHandler
        {
            foreach (T handler in Handlers<T>(_gameObject))
            {
                _call(handler);
            }
        }

        /// <summary>
        /// The handlers of the kind among the object's components; a Behaviour counts only while
        /// active and enabled.
        /// </summary>
        private static T[] Handlers<T>(GameObject _gameObject) where T : class, IEventSystemHandler
        {
            return Array.FindAll(_gameObject.GetComponents<T>(), _handler =>
            {
                var behaviour = _handler as Behaviour;
                return behaviour == null ? _gameObject.activeInHierarchy : behaviour.isActiveAndEnabled;
            });
        }
    }
}
