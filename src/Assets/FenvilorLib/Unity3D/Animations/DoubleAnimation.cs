using System;

namespace Assets.FenvilorLib.Unity3D.Animations
{
    /// <summary>
    /// Runs a value from From to To over Duration; each step ticks with the value as a boxed float.
    /// </summary>
    public class DoubleAnimation
    {
        public float From;
        public float To;
        public TimeSpan Duration;

        public event Action<object> Tick;

        /// <summary>
        /// Ticks with the value at this many seconds from the start and tells whether it has ended.
        /// </summary>
        internal bool Advance(double seconds)
        {
            var progress = Duration.TotalSeconds <= 0 ? 1 : Math.Min(1, seconds / Duration.TotalSeconds);
            var handler = Tick;
            if (handler != null) handler((float) (From + (To - From) * progress));
            return progress >= 1;
        }
    }
}
