/*
 * The app's entry component. On Awake it registers itself as Current, creates the game's
 * MediaPlayer for "Sounds/" and shares one OptionsProvider as AppOptions, Options and
 * NotificationBase.Options, all before base.Awake runs. ShowFullVersionPromo places the
 * full-version popup over a page. OnSplashScreenStarted steps through the splash pages on a
 * looping update-count timer and then hides the splash.
 */
using System;
using Assets.Pages;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.MoreGames;
using Assets.FenvilorLib.Unity3D.NativePlugins;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.Timer;
using UnityEngine;
using SplashScreen = Assets.FenvilorLib.Unity3D.Splash.SplashScreen;

namespace Assets.Scripts.Global
{
    public class Application : ApplicationBase
    {
        public static OptionsProvider AppOptions;

        public GameObject FullVersionImagePopUpPrefab;

        protected override void Awake()
        {
            Current = this;
            MediaPlayer = new MediaPlayer(gameObject, "Sounds/");
            var options = new OptionsProvider();
            AppOptions = options;
            NotificationBase.Options = Options = options;
            base.Awake();
        }

        public void ShowFullVersionPromo(PageBase targetPage)
        {
            // With no page given, the popup goes over the active page and is registered in that
            // page's PopUps.
            var target = targetPage ?? NavigationController.ActivPage();
            var popUpGo = NGUITools.AddChild(target.gameObject, FullVersionImagePopUpPrefab);
            popUpGo.transform.localScale = Vector3.one;
            popUpGo.transform.localPosition = Vector3.zero;
            var popUp = popUpGo.GetComponent<FullScreenImagePopUp>();
            popUp.Init();
            target.PopUps.Add(popUp);
            var backButton = popUp.YesButton.AddComponent<UIButtonLockable>();
            backButton.UseChildLock = true;
            backButton.UnlockHoldMilliseconds = 2000;

            // Yes opens the full-version app through the native plugin. It also stores an action
            // that goes back and, if the flag allows, shows the all-in-one banner.
            backButton.Click += (o, eventArgs) =>
            {
                INativePlugin plugin = new NativePluginFactory().GetNativePlugin();
                plugin.ShowOtherApp(AppData.GetFullVersionId());
                ReturnFromStoreAction = () =>
                {
                    NavigationController.GoBack();
                    if (ShowGetFullVersionAllInOnePopup)
                    {
                        ShowGetFullVersionAllInOneBanner();

                    }
                };
            };

            var cancelButton = popUp.CancelButton.AddComponent<UIButtonSimple>();
            // With the all-in-one flag set, Cancel shows the banner with the full-version popup
            // hidden and goes back from its callback; otherwise it goes back at once.
            cancelButton.Click += (sender, args) =>
            {
                if (ShowGetFullVersionAllInOnePopup)
                {
                    ShowGetFullVersionAllInOneBanner(() =>
                   {
                       NavigationController.GoBack();

                   }, hideFullVersionPopUp: true);
                }
                else
                {
                    NavigationController.GoBack();
                }
            };
            var panel = popUpGo.GetComponent<UIPanel>();
            panel.alpha = 1f;
            panel.depth = UIPanel.nextUnusedDepth;
        }

        protected override void OnSplashScreenStarted()
        {
            // Ticks each splash page shows for, one per page; each is read as its page is shown.
            short[] pageUpdateCounts = { 2, 3, 3, 4, 3, 3, 5, 4, 2, 1, 1 };


            int page = 0;
            _allPages[page].gameObject.transform.localPosition = new Vector3(Screen.width, Screen.height);
            _allPages[page].gameObject.SetActive(true);
            float startTime = Time.timeSinceLevelLoad;
            var updateCounter = gameObject.AddComponent<UpdaterTimer>();
            // The counts are read by page index, so the array needs an entry for every page in
            // _allPages.
            updateCounter.UpdateCount = pageUpdateCounts[page];
            updateCounter.IsLooped = true;

            updateCounter.Tick += (sender, args) =>
            {
                // Each tick hides the current page and moves it back to (0, 0), then shows the
                // next page with its own count.
                page++;
                if (page >= _allPages.Length)
                {
                    _allPages[page - 1].gameObject.SetActive(false);
                    _allPages[page - 1].gameObject.transform.localPosition = new Vector3(0, 0);
                    Destroy(updateCounter);
                    float dt = Time.timeSinceLevelLoad - startTime;
                    // The splash is hidden after the rest of TimeToShowSeconds plus 0.3 s, or 0.3
                    // s if that time has already passed. For example, with 5 s and dt 3.2 the wait
                    // is 2.1 s.
                    SplashScreen.StartHide(dt < SplashScreen.TimeToShowSeconds ?
                                TimeSpan.FromSeconds(SplashScreen.TimeToShowSeconds - dt+0.3)
                                : TimeSpan.FromSeconds(0.3)
                                );
                }
                else
                {
                    _allPages[page - 1].gameObject.SetActive(false);
                    _allPages[page - 1].gameObject.transform.localPosition = new Vector3(0, 0);
                    _allPages[page].gameObject.transform.localPosition = new Vector3(Screen.width, Screen.height);
                    _allPages[page].gameObject.SetActive(true);
                    updateCounter.UpdateCount = pageUpdateCounts[page];
                    Debug.Log("timeForPageInit = " + Time.timeSinceLevelLoad);
                }
            };

            updateCounter.Begin();
            Debug.Log("beginTimeForPageInit = " + startTime);
        }
    }
}
