using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Popup
{
    /// <summary>
    /// A popup over a page; the page's PopUps list holds it until the back key or
    /// NavigationController.GoBack closes it.
    /// </summary>
    public class PopUpBase : MonoBehaviour
    {
        /// <summary>
        /// Called once the popup is closed.
        /// </summary>
        internal Action Closed;

        protected virtual void Awake()
        {
        }
    }
}
