using System;
using Assets.FenvilorLib.Unity3D.LocalStorage;
using Assets.FenvilorLib.Unity3D.Media;
using Assets.FenvilorLib.Unity3D.MoreGames;
using Assets.FenvilorLib.Unity3D.NativePlugins;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.Splash;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Application
{
    /// <summary>
    /// The application's root: holds the shared services, starts the splash screen, and leads to
    /// the first of its pages when the splash hides.
    /// </summary>
    public class ApplicationBase : MonoBehaviour
    {
        public bool ShowExternalLinks = true;
        public bool IsFullVersion;
        public bool ShowGetFullVersionAllInOnePopup;
        public GameObject MoreGamesPrefab;
        public GameObject SettingsPrefab;
        public GameObject GetFullVersionAllInOneBannerPrefab;

        protected PageBase[] _allPages;

        public static ApplicationBase Current { get; set; }
        public static MediaPlayerBase MediaPlayer { get; set; }
        public static OptionsProviderBase Options { get; set; }
        public static NavigationController NavigationController { get; private set; }

        /// <summary>
        /// Runs once, when the program comes back from the background (from a store page).
        /// </summary>
        public Action ReturnFromStoreAction { get; set; }

        protected virtual void Awake()
        {
            NavigationController = new NavigationController();
            _allPages = GetComponentsInChildren<PageBase>(true);
        }

        private void Start()
        {
            OnSplashScreenStarted();
        }

        protected virtual void OnSplashScreenStarted()
        {
            SplashScreen.StartHide(TimeSpan.FromSeconds(SplashScreen.TimeToShowSeconds));
        }

        internal void OnSplashScreenHidden()
        {
            NavigationController.NavitageTo(_allPages[0], null);
        }

        private void OnApplicationPause(bool paused)
        {
            var action = ReturnFromStoreAction;
            if (paused || action == null)
                return;
            ReturnFromStoreAction = null;
            action();
        }

        /// <summary>
        /// Shows the banner of the all-in-one app over the active page: its button opens that app's
        /// store page, and closing it calls onClosed. With hideFullVersionPopUp, the popup under it
        /// is hidden until then.
        /// </summary>
        public void ShowGetFullVersionAllInOneBanner(Action onClosed = null, bool hideFullVersionPopUp = false)
        {
            var page = NavigationController.ActivPage();
            var hidden = hideFullVersionPopUp && page.PopUps.Count > 0 ? page.PopUps[page.PopUps.Count - 1] : null;
            if (hidden != null)
                hidden.gameObject.SetActive(false);

            var banner = NGUITools.AddChild(page.gameObject, GetFullVersionAllInOneBannerPrefab).GetComponent<GetFullVersionAllInOneBanner>();
            banner.GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
            page.PopUps.Add(banner);
            banner.OpenButton.AddComponent<UIButtonSimple>().Click += (sender, args) =>
                new NativePluginFactory().GetNativePlugin().ShowOtherApp(banner.AppId);
            banner.CloseButton.AddComponent<UIButtonSimple>().Click += (sender, args) => NavigationController.GoBack();
            banner.Closed = () =>
            {
                if (hidden != null)
                    hidden.gameObject.SetActive(true);
                if (onClosed != null)
                    onClosed();
            };
        }
    }
}
