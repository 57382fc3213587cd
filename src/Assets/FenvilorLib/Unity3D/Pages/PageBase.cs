/*
 * Base of the page scripts: its hooks are empty virtuals for pages to override, and Update turns
 * the Escape key into a GoBack on the shared NavigationController.
 */
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Popup;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Pages
{
    /// <summary>
    /// A screen of the application, shown by the NavigationController; the back key goes back.
    /// </summary>
    public class PageBase : MonoBehaviour
    {
        public List<PopUpBase> PopUps = new List<PopUpBase>();

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        /// <summary>
        /// An override must call base.Update, or Escape stops going back on that page.
        /// </summary>
        protected virtual void Update()
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            {
                ApplicationBase.NavigationController.GoBack();
            }
        }

        public virtual void OnNavigatedTo(object arg)
        {
        }

        public virtual void OnNavigatedFrom()
        {
        }
    }
}
