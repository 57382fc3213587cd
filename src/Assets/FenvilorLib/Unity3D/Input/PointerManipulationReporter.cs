/*
 * Turns the mouse's first button into pointer reports once per frame: a press, a release, or a
 * move while held. Each report is a one-item list with pointer id 0. A move is reported only when
 * the position differs from the last reported one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Input
{
    /// <summary>
    /// Reports the finger (the mouse's first button) going down, moving and going up.
    /// </summary>
    public class PointerManipulationReporter : MonoBehaviour
    {
        public event ManipulatedEventHandler Manipulated;

        private Vector2 _lastPosition;

        private void Update()
        {
            Vector2 position = UnityEngine.Input.mousePosition;
            PointerActionEnum action;
            if (UnityEngine.Input.GetMouseButtonDown(0))
                action = PointerActionEnum.Down;
            else if (UnityEngine.Input.GetMouseButtonUp(0))
                action = PointerActionEnum.Up;
            else if (UnityEngine.Input.GetMouseButton(0) && (position.x != _lastPosition.x || position.y != _lastPosition.y))
                action = PointerActionEnum.Move;
            else
                return;

            // This is updated only on reported frames, so hovering without the button held does
            // not change the base for the next move check.
            _lastPosition = position;
            var handler = Manipulated;
            if (handler != null) handler(this, new List<Pointer> { new Pointer(0, action, position) });
        }
    }
}
