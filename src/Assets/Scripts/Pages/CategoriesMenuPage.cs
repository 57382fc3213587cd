/*
 * The category selection menu. On Start it scales the background, uses its x scale as the strip's
 * drag coefficient, adds one UICategory per CategoryModel, and redraws the strip before the base
 * Start runs. Clicking an enabled category logs a Flurry event with the category name and
 * navigates to GamePage, passing the category. A disabled category shows the full-version promo.
 */
using Assets.FenvilorLib.Unity3D.Layout;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Strip;
using Assets.Scripts.Models;
using Assets.Scripts.ViewControllers;
using UnityEngine;
using Application = Assets.FenvilorLib.Unity3D.Application.ApplicationBase;

namespace Assets.Scripts.Pages
{
    public class CategoriesMenuPage : PageBase
    {
        public PageBase GamePage;
        public StripManager StripManager;
        public UICategory UICategoryPrefab;
        public Transform TextureBackground;
        public float ColliderExtensionForItem = 12;
        public UIWidget StripBaseDepthWidget;
        public string PathForImages;

        protected override void Start()
        {
            TextureBackground.gameObject.GetComponent<Scaler>().Scale();
            StripManager.ScaleCoeffForDrag = TextureBackground.localScale.x;
            foreach (var model in CategoryModel.Categories)
            {
                var category = (UICategory) Instantiate(UICategoryPrefab);
                category.Init(model);
                // ColliderExtensionForItem widens each item's collider horizontally only.
                category.Draw(new Vector2(ColliderExtensionForItem, 0), PathForImages, StripBaseDepthWidget);
                category.ClickEvent += (sender, args) =>
                {
                        if (args.Category.IsEnable)
                        {
                            FlurryAgent.Instance.logEvent("category_selected_from_menu_" + args.Category.InternalName);
                            Application.NavigationController.NavitageTo(GamePage, new GamePageNavigationArgs { Category = args.Category });
                        }
                        else
                        {
                            ((Assets.Scripts.Global.Application)Application.Current).ShowFullVersionPromo(this);
                        }

                };
                StripManager.AddNewItem(category);
            }
            StripManager.Redraw();
            base.Start();
        }
    }
}
