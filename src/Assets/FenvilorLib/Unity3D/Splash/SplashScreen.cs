/*
 * Keeps the last woken splash in a static field so StartHide can be called without a reference;
 * StartHide puts a DispatcherTimer on the splash and, once the delay has passed, hides the splash
 * and calls ApplicationBase.Current.OnSplashScreenHidden.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Timer;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Splash
{
    /// <summary>
    /// The splash shown while the pages start; once hidden, the application shows its first page.
    /// </summary>
    public class SplashScreen : MonoBehaviour
    {
        public static float TimeToShowSeconds = 3f;

        private static SplashScreen _current;

        private void Awake()
        {
            _current = this;
        }

        public static void StartHide(TimeSpan delay)
        {
            var timer = _current.gameObject.AddComponent<DispatcherTimer>();
            timer.Interval = delay;
            timer.Tick += (sender, args) =>
            {
                // Stopping first makes the timer fire only once.
                timer.Stop();
                _current.gameObject.SetActive(false);
                ApplicationBase.Current.OnSplashScreenHidden();
            };
            timer.Begin();
        }
    }
}
