/*
 * Platform calls an implementation must supply, from vibration and app-store actions to
 * installed-app checks and locale strings; CountInstalledApps returns an unsigned count for a set
 * of app ids.
 */
using System.Collections.Generic;

namespace Assets.FenvilorLib.Unity3D.NativePlugins
{
    public interface INativePlugin
    {
		void Vibrate(long milliseconds);
        void RateThisApp();
        void RunOtherApp(string appId);
        void ShowOtherApp(string appId);
        uint CountInstalledApps(IEnumerable<string> appIds);
        bool IsAppInstalled(string appId);
        string Country();
        string Language();
        void CheckSubscriptionStatus();
    }
}
