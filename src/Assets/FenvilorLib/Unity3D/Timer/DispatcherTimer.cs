/*
 * Counts frame time while running and raises Tick whenever the count reaches Interval; Begin
 * restarts the count from zero.
 */
using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Timer
{
    /// <summary>
    /// Ticks after each Interval of game time, from Begin until Stop.
    /// </summary>
    public class DispatcherTimer : MonoBehaviour
    {
        public TimeSpan Interval;

        public event EventHandler Tick;

        private bool _running;
        private double _elapsed;

        public void Begin()
        {
            _running = true;
            _elapsed = 0;
        }

        public void Stop()
        {
            _running = false;
        }

        private void Update()
        {
            if (!_running)
                return;

            _elapsed += Time.deltaTime;
            if (_elapsed < Interval.TotalSeconds)
                return;

            // Keeping the remainder holds the pace: with Interval 1 s and 0.4 s frames, ticks fall
            // at 1.2 s and 2.0 s; a single frame gives one tick at most.
            _elapsed -= Interval.TotalSeconds;
            var handler = Tick;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
