/*
 * A pull-down panel of category icons with a draggable ribbon. Start builds one UICategory per
 * CategoryModel into the strip, then lays out the ribbon, the panel and the strip from the screen
 * size divided by the background's x scale. Dragging the ribbon moves the panel between its closed
 * y and _minY. Past a third of that path the panel animates open; once open, dragging it back
 * under two thirds animates it closed. A press or release animates it to the end that matches
 * IsOpened. While an animation runs, _ranAnimation blocks drags, presses and new animations.
 */
using System;
using System.Linq;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Layout;
using Assets.FenvilorLib.Unity3D.Strip;
using Assets.Pages;
using Assets.Scripts.ViewControllers;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class CategoriesPanel : MonoBehaviour
    {
        public UITexture Ribbon;
        public UITexture Backgroud;
        public Vector2 RibbonPosition = new Vector2(0.33f, 0.05f);
        public float HeightPart = 0.35f;
        public Vector2 NormalPanelPosition;
        public StripManager StripManager;
        public UICategory UICategoryPrefab; 
        public float BoxColliderExtension;
        public string PathForImages;
        public UIWidget StripBaseDepthWidget;

        public bool IsOpened;

        public Action OnOpenAction;

        public event Action<CategoryModel> ChangeCategoryEvent;

        /// <summary>
        /// The delegate is copied first, so the null check and the call use the same value.
        /// </summary>
        protected virtual void OnChangeCategory(CategoryModel obj)
        {
            Action<CategoryModel> handler = ChangeCategoryEvent;
            if (handler != null) handler(obj);
        }

        /// <summary>
        /// The lowest y the panel reaches, which is its open position. Start computes it.
        /// </summary>
        private float _minY;

        private void Start()
        {
            // The background is scaled first because its x scale feeds the drag coefficient and
            // every layout value below.
            Backgroud.gameObject.GetComponent<Scaler>().Scale();

            StripManager.ScaleCoeffForDrag = Backgroud.transform.localScale.x;
            foreach (var model in CategoryModel.Categories)
            {
                var category = (UICategory)Instantiate(UICategoryPrefab);
                category.Init(model);
                category.Draw(new Vector2(BoxColliderExtension, 0), PathForImages, StripBaseDepthWidget);
                // An enabled category raises ChangeCategoryEvent and leaves only the clicked icon
                // highlighted. A disabled one shows the full-version promo instead.
                category.ClickEvent += (sender, args) =>
                    {
                        if (args.Category.IsEnable)
                        {
                            OnChangeCategory(args.Category);

                            foreach (var item in StripManager.Items)
                            {
                                ((UICategory)item).MarkAsSelected(false);
                            }
                            category.MarkAsSelected(true);
                        }
                        else
                        {
                            ((Assets.Scripts.Global.Application) FenvilorLib.Unity3D.Application.ApplicationBase.Current).ShowFullVersionPromo(null);
                        }
                    };
                StripManager.AddNewItem(category);
            }
            StripManager.Redraw();

            Backgroud.GetComponent<Scaler>().Scale();

            // Half the screen size, converted into the panel's local units by the background's x
            // scale.
            var screenSize = new Vector2((Screen.width * 0.5f) / Backgroud.transform.localScale.x, (Screen.height * 0.5f) / Backgroud.transform.localScale.x);

            Ribbon.transform.localPosition = new Vector2(RibbonPosition.x * screenSize.x, RibbonPosition.y * screenSize.y);
            // The closed panel sits at the top half-height: y = screenSize.y.
            NormalPanelPosition = new Vector2(0, screenSize.y);
            transform.localPosition = NormalPanelPosition;

            // The open position lies HeightPart of the screen height below the closed one. For
            // example, with a screen 800 high and scale 1: closed y is 400, and _minY = 400 - 800
            // * 0.35 = 120.
            _minY = NormalPanelPosition.y - ((Screen.height * HeightPart) / Backgroud.transform.localScale.x);

            var listener = UIEventListener.Get(Ribbon.gameObject);
            listener.onDrag += MoveCategoriesPanel;
            listener.onPress += PressCategoriesPanel;

            // The strip is centred in the revealed band. In the example above, (400 - 120) * 0.5 =
            // 140. The springs are placed 180 units in from each screen edge.
            var stripoffset = new Vector3(0, ((screenSize.y - _minY) * 0.5f), 0);
            StripManager.Strip.transform.localPosition = stripoffset;
            StripManager.LeftSpring.transform.localPosition = new Vector3(-screenSize.x + 180, stripoffset.y);
            StripManager.RightSpring.transform.localPosition = new Vector3(screenSize.x - 180, stripoffset.y);
        }

        public void SelectIcon(CategoryModel model)
        {
            foreach (var item in StripManager.Items)
            {
                ((UICategory)item).MarkAsSelected(false);
            }

            // All highlights are cleared, then only the item whose Model matches is highlighted.
            var category = StripManager.Items.FirstOrDefault(cat => ((UICategory) cat).Model == model);
            ((UICategory)category).MarkAsSelected(true);
        }

        public void MoveToInitPlace()
        {
            // This snaps the panel closed at once, with no animation.
            transform.localPosition = NormalPanelPosition;
            IsOpened = false;
        }

        private void PressCategoriesPanel(GameObject go, bool state)
        {
            if (_ranAnimation)
            {
                return;
            }

            if (IsOpened)
            {
                OpenAnimation();
            }
            else
            {
                CloseAnimation();
            }
        }

        private void MoveCategoriesPanel(GameObject go, Vector2 delta)
        {
            if (_ranAnimation)
            {
                return;
            }

            var currentPosition = transform.localPosition;
            currentPosition += delta.y * Vector3.up;

            // A move that would go above the closed position or below _minY is dropped entirely,
            // not clamped.
            if (NormalPanelPosition.y < currentPosition.y)
            {
                return;
            }

            if (currentPosition.y < _minY)
            {
                return;
            }

            // In the example, the path is 280. A closed panel opens once it has moved more than
            // 92.4. An open panel closes once it has moved back to less than 188.
            var pathLen = NormalPanelPosition.y - _minY;
            var movedLen = NormalPanelPosition.y - currentPosition.y; 

            if (!IsOpened && movedLen > pathLen * 0.33)
            {
                OpenAnimation();
                return;
            }

            if (IsOpened && movedLen < pathLen * 0.67)
            {
                CloseAnimation();
                return;
            }

            transform.localPosition = currentPosition;
        }

        private Storyboard _animation;

        /// <summary>
        /// Any previous Storyboard is stopped and destroyed. A new one then tweens y from the
        /// current position to targetY over 500 ms, writing y on each tick. On completion, the busy
        /// flag is cleared before the callback runs.
        /// </summary>
        private void PanelAnimation(float targetY, Action callback)
        {
            if (_ranAnimation)
            {
                return;
            }

            if (_animation != null)
            {
                _animation.Stop();
                Destroy(_animation);
            }

            _animation = gameObject.AddComponent<Storyboard>();

            var animation =
                new DoubleAnimation()
                    {
                        Duration = TimeSpan.FromMilliseconds(500),
                        From = transform.localPosition.y,
                        To = targetY
                    };


            animation.Tick += (y) =>
                {
                    var pos = transform.localPosition;
                    pos.y = (float) y;
                    transform.localPosition = pos;
                };

            _animation.Children.Add(animation);
            _animation.Completed += (sender, args) =>
                        {
                            _ranAnimation = false;
                            if (callback != null) callback();
                        };
            _animation.Begin();
            _ranAnimation = true;
        }

        private bool _ranAnimation;

        public void CloseAnimation()
        {
            // This is public so the game page can close the panel when the board is touched.
            PanelAnimation(NormalPanelPosition.y, () => {IsOpened = false;});
        }

        private void OpenAnimation()
        {
            PanelAnimation(_minY, () =>
                {
                    IsOpened = true;
                    // OnOpenAction fires only after the opening animation has finished.
                    if (OnOpenAction != null) OnOpenAction();
                });
        }
    }
}
