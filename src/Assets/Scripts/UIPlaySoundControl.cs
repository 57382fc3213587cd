/*
 * Each frame, sets the sibling UIPlaySound volume to 1 or 0 from the PlaySoundEffects option, so a
 * change to that option applies live.
 */
using Assets.Scripts.Global;
using UnityEngine;

namespace Assets.Scripts
{
    public class UIPlaySoundControl : MonoBehaviour
    {
        private UIPlaySound _playSoundScript;

        private void Awake()
        {
            _playSoundScript = GetComponent<UIPlaySound>();
        }

        private void Update()
        {
            _playSoundScript.volume = Global.Application.AppOptions.PlaySoundEffects ? 1 : 0;
        }
    }
}
