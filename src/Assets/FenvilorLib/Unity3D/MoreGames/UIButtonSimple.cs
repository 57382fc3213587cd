using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.MoreGames
{
    /// <summary>
    /// Raises Click when its object is tapped, unless a locking button above it holds the lock.
    /// </summary>
    public class UIButtonSimple : MonoBehaviour
    {
        public event EventHandler Click;

        protected virtual void OnClick()
        {
            for (var parent = transform.parent; parent != null; parent = parent.parent)
            {
                var lockable = parent.GetComponent<UIButtonLockable>();
                if (lockable != null && lockable.UseChildLock && lockable.Locked)
                    return;
            }

            var handler = Click;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
