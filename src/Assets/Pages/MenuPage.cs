/*
 * Sets up the main menu's small buttons and keeps popup click sounds in step with the
 * sound-effects option. On Awake it either hides the external-link buttons or wires click handlers
 * onto them. Each hidden button shifts the button container down by half a button plus half a gap,
 * measured from the two buttons lowest on the y axis. Every frame it sets the volume of each
 * UIPlaySound under any child popup to 1 or 0, following PlaySoundEffects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.FenvilorLib.Unity3D.MoreGames;
using Assets.FenvilorLib.Unity3D.NativePlugins;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.Scripts.Global;
using UnityEngine;
using Application = Assets.FenvilorLib.Unity3D.Application.ApplicationBase;
using Math = System.Math;

namespace Assets.Pages
{
    public class MenuPage : PageBase
    {
        public GameObject ButtonsContainer;
        public UIWidget PreferenceButton;

        public UIWidget MoreGamesButton;
        public UIWidget RateUsButton;
        public UIWidget FullVersionButton;

        private float _gapBetweenLittleButtons;

        protected override void Awake()
        {
            // The buttons are hidden or wired before the base page's own Awake runs.
            TuneButtons();
            base.Awake();
        }

        protected override void Update()
        {
            SwitchButtonSoundEffectsOnPopups();
            base.Update();
        }

        private void SwitchButtonSoundEffectsOnPopups()
        {
            // Popups are searched again on every frame, so a popup opened later gets the right
            // volume on the next Update.
            var popups = GetComponentsInChildren<PopUpBase>();

            foreach (var p in popups)
            {
                var components = p.gameObject.GetComponentsInChildren<UIPlaySound>();

                foreach (var c in components)
                {
                    c.volume = Assets.Scripts.Global.Application.AppOptions.PlaySoundEffects ? 1 : 0;
                }
            }


        }

        /// <summary>
        /// With external links off, all three link buttons are hidden. Otherwise Rate Us is always
        /// wired, and Full Version is shown only when the app is not the full version.
        /// </summary>
        private void TuneButtons()
        {
            if (!Application.Current.ShowExternalLinks)
            {
                DisableLittleButton(FullVersionButton);
                DisableLittleButton(MoreGamesButton);
                DisableLittleButton(RateUsButton);

                return;
            }

            InitRateUsButton();
            if (Application.Current.IsFullVersion)
            {
                DisableLittleButton(FullVersionButton);
            }
            else
            {
                FullVersionButton.gameObject.SetActive(true);
                InitFullVersionButton();
            }
        }

        private void DisableLittleButton(UIWidget button)
        {
            button.gameObject.SetActive(false); 
            // Each hidden button moves the container once more, so hiding all three buttons moves
            // it three times.
            OffsetButtonContainer();
        }

        private void OffsetButtonContainer()
        {
            var buttons = new List<UIWidget>();
            buttons.Add(PreferenceButton);
            buttons.Add(MoreGamesButton);
            buttons.Add(RateUsButton);
            buttons.Add(FullVersionButton);

            // Sorting by ascending local y puts the two lowest buttons first. Their centre
            // distance minus their half heights gives the gap. For example, with buttons at y 0
            // and 100, each 80 high, the gap is 100 - (40 + 40) = 20.
            var linearButtons = buttons.OrderBy(go => go.transform.localPosition.y).ToList();
            _gapBetweenLittleButtons = Math.Abs(linearButtons[0].transform.localPosition.y - linearButtons[1].transform.localPosition.y) -
                                       (linearButtons[0].height/2 + linearButtons[1].height/2);

            // Only y changes. In the example above, the container drops by 40 + 20/2 = 50.
            ButtonsContainer.transform.localPosition = new Vector3(ButtonsContainer.transform.localPosition.x,
                                                                   ButtonsContainer.transform.localPosition.y -
                                                                   linearButtons[0].height/2f - _gapBetweenLittleButtons/2f);
        }

        private void InitFullVersionButton()
        {
            // The button component is added at runtime. Its click shows the full-version promo and
            // passes this page.
            var button = FullVersionButton.gameObject.AddComponent<UIButtonSimple>();
            button.Click += (sender, args) =>
                {
                    ((Scripts.Global.Application) Application.Current).ShowFullVersionPromo(this);
                };
        }

        private void InitRateUsButton()
        {
            var button = RateUsButton.gameObject.AddComponent<UIButtonLockable>();
            button.UseChildLock = true;
            button.Click += (sender, args) =>
                {
                    RateUsButton.gameObject.SetActive(false);
                    RateUsButton.gameObject.SetActive(true);
                    // A new native plugin is obtained from the factory on every click.
                    INativePlugin pluginNative = new NativePluginFactory().GetNativePlugin();
                    pluginNative.RateThisApp();
                };
        }
    }
}
