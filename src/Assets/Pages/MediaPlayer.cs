/*
 * A game-specific media player built on the library's MediaPlayerBase. PlaySnapingSound loads the
 * "click1" clip on first use, then plays it only if loading put it into NameSoundMap.
 */
using UnityEngine;

namespace Assets.Pages
{
    public class MediaPlayer : FenvilorLib.Unity3D.Media.MediaPlayerBase
    {
        public MediaPlayer(GameObject root, string soundsPath) : base(root, soundsPath)
        {
        }

        public void PlaySnapingSound()
        {
            if (!NameSoundMap.ContainsKey("click1"))
            {
                LoadSound("click1");
            }
            if (NameSoundMap.ContainsKey("click1"))
            {
                NameSoundMap["click1"].Play();
            }
        }
    }
}
