/*
 * A strip item showing one category icon. Init stores the model. Draw loads the icon from
 * Resources, sizes it, layers the lock and selection widgets around it and enlarges the collider.
 * A click raises ClickEvent carrying the model. Draw reads Model, so Init must be called first.
 */
using System;
using Assets.Scripts.Models;
using Assets.FenvilorLib.Unity3D.Strip;
using UnityEngine;

namespace Assets.Scripts.ViewControllers
{
    public class UICategory : StripItem
    {
        public UIWidget Lock;
        public UIWidget Selected;
        public Vector2 IconSize;

        public event EventHandler<ClickEventArgs> ClickEvent;

        public CategoryModel Model { get; private set; }
        public UITexture Texture { get; private set; }

        protected virtual void OnClickEvent()
        {
            var handler = ClickEvent;
            if (handler != null) handler(this, new ClickEventArgs {Category = Model});
        }

        private void Awake()
        {
            Texture = GetComponent<UITexture>();

            if (Texture == null)
                Debug.LogError("UICategory - Not found UIWidget");

            // BoxCollider is not declared in this class, so it comes from StripItem; Draw resizes
            // it.
            BoxCollider = GetComponent<BoxCollider>();
        }

        public void Init(CategoryModel model)
        {
            Model = model;
        }

        public void Draw(Vector2 collliderExtensionPercent, string pathPrefix, UIWidget baseDepthWidget)
        {
            // The resource path is pathPrefix followed by the model's InternalName.
            Texture.mainTexture = Resources.Load<Texture>(pathPrefix + Model.InternalName);
            Texture.width = (int)IconSize.x;
            Texture.height = (int)IconSize.y;
            // Depths stack on baseDepthWidget: the texture one above it, the lock one above the
            // texture, and the selection one below the texture. With base depth 5 that gives 6, 7
            // and 5.
            Texture.depth = baseDepthWidget.depth + 1;

            if (Lock != null)
            {
                Lock.depth = Texture.depth + 1;
                // The lock is shown only when the model is not enabled.
                Lock.gameObject.SetActive(!Model.IsEnable);
            }

            if (Selected != null)
            {
                Selected.depth = Texture.depth - 1;
            }

            // Each axis grows by its percentage: a 100 by 40 collider with (10, 50) becomes 110 by
            // 60, and the two-argument constructor sets z to 0. Calling Draw again grows it again
            // from the enlarged size.
            BoxCollider.size = new Vector3(BoxCollider.size.x * (1 + collliderExtensionPercent.x / 100f), BoxCollider.size.y * (1 + collliderExtensionPercent.y / 100f));
        }

        public void MarkAsSelected(bool status)
        {
            if(Selected == null)
                return;

            Selected.gameObject.SetActive(status);
        }


        /// <summary>
        /// NGUI's click message arrives here and is raised as ClickEvent with the current model.
        /// </summary>
        private void OnClick()
        {
            OnClickEvent();
        }
    }

    public class ClickEventArgs : EventArgs
    {
        public CategoryModel Category { get; set; }
    }
}
