/*
 * A frame-counting timer that raises Tick once UpdateCount frames have passed while enabled. Begin
 * resets the count and enables it, and Stop pauses it without resetting. A looped timer starts
 * counting from zero again after each Tick; otherwise it disables itself.
 */
using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Timer
{
    public class UpdaterTimer : MonoBehaviour
    {
        public int UpdateCount;
        public bool StopOnDisable = true;
        public bool IsEnabled;
        public bool IsLooped;
        public bool DestroyOnDisable;
        private float _currectUpdateCount;

        public event EventHandler Tick;

        public void Stop()
        {
            IsEnabled = false;
        }

        public void Begin()
        {
            IsEnabled = true;
            _currectUpdateCount = 0;
        }

        protected virtual void OnTick()
        {
            EventHandler handler = Tick;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void Update()
        {
            if (!IsEnabled)
                return;

            _currectUpdateCount++;
            // The count must exceed UpdateCount, so with UpdateCount 3 the Tick fires on the
            // fourth enabled frame.
            if (_currectUpdateCount <= UpdateCount) return;

            _currectUpdateCount = UpdateCount;
            OnTick();

            if (!IsLooped)
                IsEnabled = false;

            _currectUpdateCount = 0;
        }

        /// <summary>
        /// Disabling the component stops it, destroys it, or both, depending on the two flags.
        /// </summary>
        private void OnDisable()
        {
            if (StopOnDisable)
                IsEnabled = false;

            if (DestroyOnDisable)
                Destroy(this);
        }
    }
}
