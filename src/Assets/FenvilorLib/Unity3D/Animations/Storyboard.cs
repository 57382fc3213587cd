using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Animations
{
    /// <summary>
    /// Runs its animations together, a step each frame, and raises Completed when all have ended.
    /// Stop ends the run and clears the children and the Completed handlers, so the storyboard can be
    /// filled again.
    /// </summary>
    public class Storyboard : MonoBehaviour
    {
        public List<DoubleAnimation> Children = new List<DoubleAnimation>();

        public event EventHandler Completed;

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
            Children.Clear();
            Completed = null;
        }

        private void Update()
        {
            if (!_running)
                return;

            _elapsed += Time.deltaTime;
            if (!Children.ToList().All(animation => animation.Advance(_elapsed)))
                return;

            _running = false;
            var handler = Completed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
