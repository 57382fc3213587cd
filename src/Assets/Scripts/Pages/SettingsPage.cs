/*
 * Builds the preferences screen when the page starts. The settings prefab is added under this
 * page, and a title, radio groups and checkboxes are added through its SettingsHelper. Each
 * control is seeded from OptionsProvider and writes every change straight back to it. The caption
 * handler also shows or hides the numerical sequence group and requests a new layout. After the
 * controls exist, each UIPlaySound on this page gets a UIPlaySoundControl, so the sound-effects
 * option can mute it.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Settings;
using Assets.Pages;
using UnityEngine;

namespace Assets.Scripts.Pages
{
    public class SettingsPage : PageBase
    {
        /// <summary>
        /// Holds ApplicationBase.Options cast to the concrete provider; every change handler writes
        /// to it.
        /// </summary>
        private OptionsProvider options;
        private SettingsHelper settingsHelper;
        /// <summary>
        /// Kept as a field so ShowOrHideSequenceMode can reach it after Start returns.
        /// </summary>
        private SettingsRadioButtonGroup sequenceRadioGroup;

        protected override void Start()
        {
            // The cast throws InvalidCastException if Options is not an OptionsProvider.
            options = (OptionsProvider)ApplicationBase.Options;
            // The settings prefab becomes a child of this page's object, and each control below is
            // added through its SettingsHelper.
            settingsHelper = NGUITools.AddChild(gameObject, ApplicationBase.Current.SettingsPrefab)
                .GetComponent<SettingsHelper>();

            var titleControl = settingsHelper.AddControl<SettingsTitle>();
            // The title's sprite is hidden and its label turned black, so only the text remains.
            titleControl.GetComponentInChildren<UISprite>().gameObject.SetActive(false);
            titleControl.GetComponentInChildren<UILabel>().color = Color.black;
            titleControl.Label = "Preferences";


            var captionControl = settingsHelper.AddControl<SettingsRadioButtonGroup>();
            captionControl.Title = "Caption";
            // InitValue runs before OnChange is assigned, so seeding the value cannot reach the
            // handler set below.
            captionControl.InitValue(options.CaptionMode);
            // Handlers receive the chosen key as an IComparable and unbox it to the enum, so every
            // key must be a member of that enum or the cast throws.
            captionControl.RadiobuttonsLabels = new Dictionary<IComparable, string>
                {
                    {OptionsProvider.EnumCaption.Numbers, "Numbers - 1,2,3..."},
                    {OptionsProvider.EnumCaption.UpperCase, "Upper Case - A,B,C..."},
                    {OptionsProvider.EnumCaption.LowerCase, "Lower Case - a,b,c..."}
                };
            // Routed to ShowOrHideSequenceMode, which saves CaptionMode and also shows or hides
            // the sequence group.
            captionControl.OnChange = ShowOrHideSequenceMode;

            sequenceRadioGroup = settingsHelper.AddControl<SettingsRadioButtonGroup>();
            sequenceRadioGroup.Title = "Numerical sequence";
            sequenceRadioGroup.InitValue(options.SequenceMode);
            sequenceRadioGroup.RadiobuttonsLabels = new Dictionary<IComparable, string>
                {
                    {OptionsProvider.EnumSequence.Natural, "1,2,3,... (natural)"},
                    {OptionsProvider.EnumSequence.Odd, "1,3,5,... (odd)"},
                    {OptionsProvider.EnumSequence.Even, "2,4,6,... (even)"}
                };
            // Unboxes to EnumSequence before saving; a key of any other type would throw here.
            sequenceRadioGroup.OnChange = newValue => options.SequenceMode = (OptionsProvider.EnumSequence)newValue;


            // Each checkbox follows the same steps: set its label, seed it from options, then
            // write each change back.
            var playSoundOnNameControl = settingsHelper.AddControl<SettingsCheckbox>();
            playSoundOnNameControl.Label = "Voice for 123 & ABC";
            playSoundOnNameControl.InitValue(options.PlayPointsSound);
            playSoundOnNameControl.OnChange = newValue => options.PlayPointsSound = newValue;

            var playSoundOnDoneControl = settingsHelper.AddControl<SettingsCheckbox>();
            // The \n splits the label over two lines.
            playSoundOnDoneControl.Label = "Play sound when \npuzzle is done";
            playSoundOnDoneControl.InitValue(options.PlayFinishMusic);
            playSoundOnDoneControl.OnChange = newValue => options.PlayFinishMusic = newValue;

            var playSoundOnCompletedControl = settingsHelper.AddControl<SettingsCheckbox>();
            // Despite the variable name, this checkbox is bound to PlayTitleSound.
            playSoundOnCompletedControl.Label = "Name the image";
            playSoundOnCompletedControl.InitValue(options.PlayTitleSound);
            playSoundOnCompletedControl.OnChange = newValue => options.PlayTitleSound = newValue;

            var playSoundEffectsControl = settingsHelper.AddControl<SettingsCheckbox>();
            playSoundEffectsControl.Label = "Sound effects";
            playSoundEffectsControl.InitValue(options.PlaySoundEffects);
            // UIPlaySoundControl reads PlaySoundEffects every frame, so this change takes effect
            // immediately.
            playSoundEffectsControl.OnChange = newValue => options.PlaySoundEffects = newValue;


            var hintControl = settingsHelper.AddControl<SettingsRadioButtonGroup>();
            hintControl.Title = "Show hint";
            hintControl.InitValue(options.HintMode);
            hintControl.RadiobuttonsLabels = new Dictionary<IComparable, string>
                {
                    {OptionsProvider.EnumHint.Always, "Always"},
                    {OptionsProvider.EnumHint.ThreeSeconds, "After 3 seconds"},
					{OptionsProvider.EnumHint.Never, "Never"}
                };
            hintControl.OnChange = newValue => options.HintMode = (OptionsProvider.EnumHint)newValue;

            // Runs after all controls are added, so any UIPlaySound inside the new controls is
            // found as well.
            AddPlaySoundEffectsScripts();

            // Start calls base.Awake, not base.Start, and only once every control is built.
            base.Awake();
        }

        /// <summary>
        /// Adds one UIPlaySoundControl beside each UIPlaySound and skips objects that already have
        /// one, so a second call adds no duplicates. GetComponentsInChildren is called without
        /// includeInactive, so inactive children are not searched.
        /// </summary>
        private void AddPlaySoundEffectsScripts()
        {
            var playSoundScripts = GetComponentsInChildren<UIPlaySound>();

            foreach (var playSound in playSoundScripts)
            {
                if (playSound.gameObject.GetComponent<UIPlaySoundControl>())
                    continue;

                playSound.gameObject.AddComponent<UIPlaySoundControl>();
            }
        }

        /// <summary>
        /// The numerical sequence group is visible only while the caption shows numbers.
        /// </summary>
        private void ShowOrHideSequenceMode(IComparable newValue)
        {
            sequenceRadioGroup.gameObject.SetActive((OptionsProvider.EnumCaption)newValue == OptionsProvider.EnumCaption.Numbers);
            // The same cast value is also stored as the caption option.
            options.CaptionMode = (OptionsProvider.EnumCaption)newValue;

            // Setting Reposition asks the settings list to lay out its controls again around the
            // shown or hidden group.
            settingsHelper.SettingsList.Reposition = true;
        }
    }
}
