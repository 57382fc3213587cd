/*
 * Builds the game's whole object tree in code. Build makes an inactive Prefabs holder and an
 * inactive UI Root, sets the application component's flags and prefab fields, creates the pages
 * and wires their buttons, and only then activates the root. The page builders rest on small
 * helpers: Node makes a positioned child, Widget gives it a sized UI widget, and Tappable and
 * Button add a collider and a click sound. Pages start inactive under the root, and whatever is
 * built under Prefabs stays inactive in the hierarchy because its holder is never activated.
 */
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Input;
using Assets.FenvilorLib.Unity3D.Layout;
using Assets.FenvilorLib.Unity3D.MoreGames;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.Settings;
using Assets.FenvilorLib.Unity3D.Splash;
using Assets.FenvilorLib.Unity3D.Strip;
using Assets.Pages;
using Assets.Scripts;
using Assets.Scripts.DotsClasses;
using Assets.Scripts.Models;
using Assets.Scripts.Pages;
using Assets.Scripts.ViewControllers;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the objects that the game's scene holds, as the engine loads a scene: the tree is
    /// built inactive and its fields set, then it wakes at once. The prefabs stay under an inactive
    /// object, so they never wake.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// The three flags go straight to the application component. The returned root is already
        /// active.
        /// </summary>
        public static GameObject Build(bool showExternalLinks = true, bool isFullVersion = false, bool showAllInOneBanner = false)
        {
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var root = new GameObject("UI Root");
            // The root stays inactive until the end of Build, so no component under it wakes
            // before every field below has been set.
            root.SetActive(false);

            var app = root.AddComponent<Assets.Scripts.Global.Application>();
            app.ShowExternalLinks = showExternalLinks;
            app.IsFullVersion = isFullVersion;
            app.ShowGetFullVersionAllInOnePopup = showAllInOneBanner;
            app.FullVersionImagePopUpPrefab = FullVersionPopUp(prefabs);
            app.GetFullVersionAllInOneBannerPrefab = AllInOneBanner(prefabs);
            app.SettingsPrefab = SettingsPrefab(prefabs);
            app.MoreGamesPrefab = MoreGamesPrefab(prefabs);

            // MenuPage is created first, so it is the first page under the root. The order of the
            // later pages follows these lines.
            var menu = Page<MenuPage>("MenuPage", root);
            var categories = Page<CategoriesMenuPage>("CategoriesMenuPage", root);
            var game = GamePage(root, prefabs);
            var settings = Page<SettingsPage>("SettingsPage", root);
            var moreGames = Page<MoreGamesPage>("MoreGamesPage", root);
            // The splash covers the full 1280 x 800 base screen and sits outside every page.
            Widget<UITexture>("Splash", root, 0, 0, 1280, 800).gameObject.AddComponent<SplashScreen>();

            Widget<UILabel>("Title", menu.gameObject, 0, 250, 600, 100).text = "Connect the dots";
            Click(Button("PlayButton", menu.gameObject, 0, 0, 300, 120), categories);
            // The small buttons from the top down, so that those hidden last sit at the column's lower end.
            menu.ButtonsContainer = Node("ButtonsContainer", menu.gameObject, 560, -20);
            // The buttons stand 100 apart in a column at x 560, near the right edge of the 1280
            // base width. The fourth sits at -300 in the container, which is -320 from the menu's
            // centre.
            menu.PreferenceButton = Button("PreferenceButton", menu.ButtonsContainer, 0, 0);
            menu.MoreGamesButton = Button("MoreGamesButton", menu.ButtonsContainer, 0, -100);
            menu.RateUsButton = Button("RateUsButton", menu.ButtonsContainer, 0, -200);
            menu.FullVersionButton = Button("FullVersionButton", menu.ButtonsContainer, 0, -300);
            // Only Preferences and More Games get scene navigation here; Build gives the rate-us
            // and full-version buttons no click handler.
            Click(menu.PreferenceButton, settings);
            Click(menu.MoreGamesButton, moreGames);
            // GetComponent is needed because HomeButton is stored as a GameObject.
            Click(game.HomeButton.GetComponent<UIWidget>(), menu);

            var background = Widget<UITexture>("Background", categories.gameObject, 0, 0, 1280, 800);
            background.gameObject.AddComponent<Scaler>();
            categories.TextureBackground = background.transform;
            // The springs sit 500 either side of the background's centre; the game page's panel
            // uses 460.
            categories.StripManager = Strip(background.gameObject, 500);
            categories.UICategoryPrefab = Tile("UICategory", prefabs, 300);
            categories.StripBaseDepthWidget = background;
            categories.PathForImages = "Images/Categories/";
            categories.GamePage = game;

            // Activating the root last wakes the tree with every field already assigned, while the
            // pages themselves stay inactive.
            root.SetActive(true);
            return root;
        }

        private static ConnectDotsPage GamePage(GameObject root, GameObject prefabs)
        {
            var page = Page<ConnectDotsPage>("GamePage", root);
            page.PointerManipulationReporter = page.gameObject.AddComponent<PointerManipulationReporter>();
            var background = Widget<UITexture>("Background", page.gameObject, 0, 0, 1280, 800);
            // The canvas is 15 pixels in from each side and 25 from the top and bottom of the 1280
            // x 800 screen.
            var canvas = Widget<UIWidget>("Canvas", page.gameObject, 0, 0, 1250, 750).gameObject;
            page.GameTaskDrawer = canvas.AddComponent<GameTaskDrawer>();
            page.GameTaskDrawer.BackTexture = background;
            page.GameTaskDrawer.PictureTexture = Widget<UITexture>("Picture", canvas, 0, 0, 1250, 750);
            // The picture starts fully transparent.
            page.GameTaskDrawer.PictureTexture.alpha = 0;
            page.GameTaskDrawer.DotPrefab = DotPrefab(prefabs);
            // Prev and Next go to the lower corners and Home to the upper left, at ±560 across and
            // ±330 up or down, inside the 640 x 400 half-screen.
            page.PrevButton = Button("PrevButton", page.gameObject, -560, -330).gameObject;
            page.NextButton = Button("NextButton", page.gameObject, 560, -330).gameObject;
            page.HomeButton = Button("HomeButton", page.gameObject, -560, 330).gameObject;

            var panel = Node("CategoriesPanel", page.gameObject).AddComponent<CategoriesPanel>();
            // The background is 280 high and centred 140 up, so its lower edge lies on the panel's
            // origin.
            panel.Backgroud = Widget<UITexture>("PanelBackground", panel.gameObject, 0, 140, 1280, 280);
            panel.Backgroud.gameObject.AddComponent<Scaler>();
            panel.Ribbon = Widget<UITexture>("Ribbon", panel.gameObject, 0, 0, 120, 80);
            panel.RibbonPosition = new Vector2(0.33f, -0.1f);
            panel.StripManager = Strip(panel.gameObject, 460);
            panel.UICategoryPrefab = Tile("PanelCategory", prefabs, 200);
            panel.BoxColliderExtension = 12;
            panel.PathForImages = "Images/Categories/";
            panel.StripBaseDepthWidget = panel.Backgroud;
            page.CategoriesPanel = panel;
            return page;
        }

        private static GameObject DotPrefab(GameObject prefabs)
        {
            var widget = Widget<UISprite>("_Dot", prefabs, 0, 0, 56, 56);
            // The tag is set on the prefab itself, so every copy made from it carries the tag too.
            widget.gameObject.tag = "DeleteBeforeNewTask";
            widget.gameObject.AddComponent<LineRenderer>();
            var dot = widget.gameObject.AddComponent<Dot>();
            dot.MyWidget = widget;
            dot.MyCaptionLabel = Widget<UILabel>("Caption", widget.gameObject, 0, 0, 56, 56);
            return widget.gameObject;
        }

        private static UICategory Tile(string name, GameObject prefabs, int size)
        {
            // Every part scales with size. A 300 tile gets a 75 x 75 lock at (100, -100) and a 320
            // x 320 selection frame; a 200 tile gets 50 x 50 and 220 x 220.
            var tile = Tappable(Widget<UITexture>(name, prefabs, 0, 0, size, size)).gameObject.AddComponent<UICategory>();
            tile.IconSize = new Vector2(size, size);
            tile.Lock = Widget<UISprite>("Lock", tile.gameObject, size / 3f, -size / 3f, size / 4, size / 4);
            tile.Selected = Widget<UISprite>("Selected", tile.gameObject, 0, 0, size + 20, size + 20);
            // The frame starts hidden, and copies of the prefab start with it hidden too.
            tile.Selected.gameObject.SetActive(false);
            return tile;
        }

        private static GameObject SettingsPrefab(GameObject prefabs)
        {
            // Sized so that the page's whole list, every group showing (770 high), fits the screen.
            var checkbox = Button("SettingsCheckbox", prefabs, 0, 0, 600, 40).gameObject.AddComponent<SettingsCheckbox>();
            // The checkmark at -280 sits 20 inside the left edge of the 300-pixel half-width, and
            // the label is shifted 40 to the right of it.
            checkbox.Text = Widget<UILabel>("Label", checkbox.gameObject, 40, 0, 500, 40);
            checkbox.Checkmark = Widget<UISprite>("Checkmark", checkbox.gameObject, -280, 0, 32, 32).gameObject;
            var title = Widget<UIWidget>("SettingsTitle", prefabs, 0, 0, 600, 60).gameObject.AddComponent<SettingsTitle>();
            Widget<UISprite>("Icon", title.gameObject, -280, 0, 50, 50);
            Widget<UILabel>("Label", title.gameObject, 0, 0, 500, 60);
            var group = Widget<UIWidget>("SettingsRadioButtonGroup", prefabs, 0, 0, 600, 40).gameObject.AddComponent<SettingsRadioButtonGroup>();
            group.TitleLabel = Widget<UILabel>("Title", group.gameObject, 0, 0, 600, 40);
            // The radio group reuses the checkbox prefab for its buttons, and RowHeight matches
            // the checkbox's 40-pixel height.
            group.ButtonPrefab = checkbox;
            group.RowHeight = 40;

            var helper = Node("Settings", prefabs).AddComponent<SettingsHelper>();
            // 385 is half of the list's 770 height, so the list's origin sits that far above the
            // screen centre.
            helper.SettingsList = Node("SettingsList", helper.gameObject, 0, 385).AddComponent<SettingsList>();
            helper.ControlPrefabs = new MonoBehaviour[] { title, checkbox, group };
            return helper.gameObject;
        }

        private static GameObject MoreGamesPrefab(GameObject prefabs)
        {
            var tile = Button("GameTile", prefabs, 0, 0, 500, 100);
            Widget<UILabel>("Label", tile.gameObject, 0, 0, 500, 100);
            var moreGames = Node("MoreGames", prefabs).AddComponent<UIMoreGames>();
            moreGames.GameIds = new[] { "com.example.colouring", "com.example.puzzles", "com.example.memory" };
            moreGames.TilePrefab = tile.gameObject;
            return moreGames.gameObject;
        }

        private static GameObject FullVersionPopUp(GameObject prefabs)
        {
            var go = Node("FullVersionPopUp", prefabs);
            // ShowGetFullVersionAllInOneBanner reads a UIPanel to set the next unused depth; this
            // popup carries one as well.
            go.AddComponent<UIPanel>();
            var popUp = go.AddComponent<FullScreenImagePopUp>();
            popUp.Message = Widget<UITexture>("Message", go, 0, 50, 800, 500);
            popUp.YesButton = Button("YesButton", go, -150, -250).gameObject;
            popUp.CancelButton = Button("CancelButton", go, 150, -250).gameObject;
            return go;
        }

        private static GameObject AllInOneBanner(GameObject prefabs)
        {
            var go = Node("AllInOneBanner", prefabs);
            // ShowGetFullVersionAllInOneBanner reads this UIPanel to give the banner the next
            // unused depth, so the prefab must carry one.
            go.AddComponent<UIPanel>();
            var banner = go.AddComponent<GetFullVersionAllInOneBanner>();
            banner.AppId = "com.example.allinone";
            banner.OpenButton = Button("OpenButton", go, 0, -100).gameObject;
            banner.CloseButton = Button("CloseButton", go, 300, 200).gameObject;
            return go;
        }

        private static StripManager Strip(GameObject parent, float springX)
        {
            var manager = Node("StripManager", parent).AddComponent<StripManager>();
            manager.Strip = Node("Strip", manager.gameObject);
            // The springs sit at ±springX on the strip's line, and the strip node sits at the
            // manager's origin.
            manager.LeftSpring = Node("LeftSpring", manager.gameObject, -springX, 0);
            manager.RightSpring = Node("RightSpring", manager.gameObject, springX, 0);
            return manager;
        }

        /// <summary>
        /// The scene's own navigation: a tap on the button opens the page.
        /// </summary>
        private static void Click(UIWidget button, PageBase page)
        {
            // The handler captures page, and it reads the static NavigationController at click
            // time rather than at build time, so the controller may be created later.
            button.gameObject.AddComponent<UIButtonSimple>().Click += (sender, args) => ApplicationBase.NavigationController.NavitageTo(page, null);
        }

        private static T Page<T>(string name, GameObject root) where T : PageBase, new()
        {
            var page = Node(name, root).AddComponent<T>();
            // Deactivating the page's own node keeps it asleep when the root is activated at the
            // end of Build.
            page.gameObject.SetActive(false);
            return page;
        }

        /// <summary>
        /// A tappable sprite with a collider and the click sound, kept silent while sound effects are off.
        /// </summary>
        private static UISprite Button(string name, GameObject parent, float x, float y, int width = 80, int height = 80)
        {
            // When no size is given, the button is 80 x 80.
            return Tappable(Widget<UISprite>(name, parent, x, y, width, height));
        }

        private static T Tappable<T>(T widget) where T : UIWidget
        {
            // The collider takes the size Widget has already set, so the tap area equals the drawn
            // area, with zero depth.
            widget.gameObject.AddComponent<BoxCollider>().size = new Vector3(widget.width, widget.height);
            // The clip is loaded from Resources at build time, and a missing clip leaves audioClip
            // null.
            widget.gameObject.AddComponent<UIPlaySound>().audioClip = Resources.Load<AudioClip>("Sounds/click1");
            widget.gameObject.AddComponent<UIPlaySoundControl>();
            return widget;
        }

        private static T Widget<T>(string name, GameObject parent, float x, float y, int width, int height) where T : UIWidget, new()
        {
            var widget = Node(name, parent, x, y).AddComponent<T>();
            widget.width = width;
            widget.height = height;
            return widget;
        }

        private static GameObject Node(string name, GameObject parent, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            // The parent is set first, so x and y are relative to the parent, with y growing
            // upward.
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y);
            return go;
        }
    }
}
