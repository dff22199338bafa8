/*
 * Checks that the interaction manager turns a tap on a collider into a press on the
 * InteractiveObject that owns it, and gives that object focus. The constructor and Dispose both
 * reset the simulated player and dispose the shared manager, so no camera or focus carries over
 * between tests.
 */
using System;
using Altetia.TK2D.Interaction;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class InteractionTests : IDisposable
    {
        public InteractionTests()
        {
            StandInPlayer.Reset();
            InteractionManager.Instance.Dispose();
        }

        public void Dispose()
        {
            InteractionManager.Instance.Dispose();
            StandInPlayer.Reset();
        }

        [Fact]
        public void TapIsRoutedToTheInteractiveObjectUnderThePointer()
        {
            Camera camera = new GameObject("Camera").AddComponent<Camera>();
            InteractionManager.Instance.AddCamera(camera, InteractionManager.CameraRayCastType.TYPE_3D, -1);
            var target = new GameObject("Button");
            // Five units along the new camera's forward axis, so a 3D ray cast from that camera
            // through the tapped object hits its box collider.
            target.transform.position = new Vector3(0f, 0f, 5f);
            target.AddComponent<BoxCollider>();
            InteractiveObject button = target.AddComponent<InteractiveObject>();
            int pressed = 0;
            button.OnPressed += (_s, _e) => pressed++;

            StandInPlayer.Tap(target);

            Assert.Equal(1, pressed);
            Assert.Same(button, InteractionManager.Instance.FocusObject);
        }
    }
}
