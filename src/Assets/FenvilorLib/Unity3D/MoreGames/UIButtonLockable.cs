using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.MoreGames
{
    /// <summary>
    /// A button that ignores taps for UnlockHoldMilliseconds after a click; with UseChildLock the
    /// buttons under it are locked too.
    /// </summary>
    public class UIButtonLockable : UIButtonSimple
    {
        public bool UseChildLock;
        public int UnlockHoldMilliseconds = 1000;

        private float _unlockTime = -1;

        internal bool Locked
        {
            get { return Time.timeSinceLevelLoad < _unlockTime; }
        }

        protected override void OnClick()
        {
            if (Locked)
                return;
            _unlockTime = Time.timeSinceLevelLoad + UnlockHoldMilliseconds / 1000f;
            base.OnClick();
        }
    }
}
