// Stand-in for the phone's platform services (store, rating, other apps, vibration, locale,
// subscription): each call prints what it would ask of the phone. No other app is installed here,
// the subscription always answers unpaid, and the locale is the machine's culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Assets.FenvilorLib.Unity3D.NativePlugins
{
    public class PhoneNativePlugin : INativePlugin
    {
        private static void Ask(string request)
        {
            Console.WriteLine("[Phone] " + request);
        }

        public void Vibrate(long milliseconds)
        {
            Ask("Vibrate " + milliseconds + " ms");
        }

        public void RateThisApp()
        {
            Ask("RateThisApp");
        }

        public void RunOtherApp(string appId)
        {
            Ask("RunOtherApp " + appId);
        }

        public void ShowOtherApp(string appId)
        {
            Ask("ShowOtherApp " + appId);
        }

        public uint CountInstalledApps(IEnumerable<string> appIds)
        {
            return (uint) appIds.Count(IsAppInstalled);
        }

        public bool IsAppInstalled(string appId)
        {
            return false;
        }

        public string Country()
        {
            return RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }

        public string Language()
        {
            return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
        }

        public void CheckSubscriptionStatus()
        {
            Ask("CheckSubscriptionStatus: unpaid");
        }
    }
}
