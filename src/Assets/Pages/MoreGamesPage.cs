/*
 * Builds the more-games page. On Start it creates the application's more-games prefab as a child
 * of this page, initialises it with true, and then adds a UIPlaySoundControl to every child object
 * that has a UIPlaySound. All of this happens before the base Start runs.
 */
using Assets.FenvilorLib.Unity3D.MoreGames;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.Scripts;
using Application = Assets.FenvilorLib.Unity3D.Application.ApplicationBase;

namespace Assets.Pages
{
    public class MoreGamesPage : PageBase
    {
        protected override void Start()
        {
            var moreGames = NGUITools.AddChild(gameObject, Application.Current.MoreGamesPrefab).GetComponent<UIMoreGames>();
            moreGames.Init(true);

            AddPlaySoundEffectsScripts();
            base.Start();
        }

        private void AddPlaySoundEffectsScripts()
        {
            var components = GetComponentsInChildren<UIPlaySound>();

            foreach (var component in components)
            {
                // Skipping objects that already have a control keeps each object at one control,
                // even if this runs again.
                if(component.gameObject.GetComponent<UIPlaySoundControl>())
                {
                    continue;
                }

                component.gameObject.AddComponent<UIPlaySoundControl>();
            }
        }
    }
}
