/*
 * Plays named clips from Resources on demand. DeferredSoundPlay loads a clip the first time its
 * name is asked for, keeps one AudioSource per name on the root object, and schedules playback
 * with a DispatcherTimer added to the same object. Pending timers are listed so that StopAllSounds
 * can destroy them before they tick, and it also stops every loaded source.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Timer;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Media
{
    /// <summary>
    /// Plays the sounds under soundsPath in Resources, each loaded on first use into a source on
    /// the root object.
    /// </summary>
    public class MediaPlayerBase
    {
        private readonly GameObject _root;
        private readonly string _soundsPath;
        private readonly List<DispatcherTimer> _deferred = new List<DispatcherTimer>();

        protected readonly Dictionary<string, AudioSource> NameSoundMap = new Dictionary<string, AudioSource>();

        public MediaPlayerBase(GameObject root, string soundsPath)
        {
            _root = root;
            _soundsPath = soundsPath;
        }

        protected void LoadSound(string name)
        {
            var clip = Resources.Load<AudioClip>(_soundsPath + name);
            // A missing clip is only logged and nothing is cached, so each later request for it
            // loads and warns again.
            if (clip == null)
            {
                Debug.LogWarning("MediaPlayerBase - LoadSound: I can not find the sound " + _soundsPath + name);
                return;
            }
            var source = _root.AddComponent<AudioSource>();
            source.clip = clip;
            NameSoundMap[name] = source;
        }

        /// <summary>
        /// Plays the sound after the delay, unless StopAllSounds comes first.
        /// </summary>
        public void DeferredSoundPlay(string name, int milliseconds)
        {
            if (!NameSoundMap.ContainsKey(name))
                LoadSound(name);
            AudioSource source;
            if (!NameSoundMap.TryGetValue(name, out source))
                return;

            var timer = _root.AddComponent<DispatcherTimer>();
            timer.Interval = TimeSpan.FromMilliseconds(milliseconds);
            timer.Tick += (sender, args) =>
            {
                // The timer removes itself from the pending list before playing, so StopAllSounds
                // no longer touches it.
                _deferred.Remove(timer);
                UnityEngine.Object.Destroy(timer);
                source.Play();
            };
            _deferred.Add(timer);
            timer.Begin();
        }

        public void StopAllSounds()
        {
            foreach (var timer in _deferred)
                UnityEngine.Object.Destroy(timer);
            _deferred.Clear();
            foreach (var source in NameSoundMap.Values)
                source.Stop();
        }
    }
}
