using System.Linq;
using Assets.FenvilorLib.Unity3D.NativePlugins;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.MoreGames
{
    /// <summary>
    /// The maker's other games, a tile each; a tap runs the game when it is installed and opens its
    /// store page otherwise.
    /// </summary>
    public class UIMoreGames : MonoBehaviour
    {
        public string[] GameIds;
        public GameObject TilePrefab;
        public float TileStep = 120;

        /// <summary>
        /// With installedLast, the games to get come first.
        /// </summary>
        public void Init(bool installedLast)
        {
            var plugin = new NativePluginFactory().GetNativePlugin();
            var ids = installedLast ? GameIds.OrderBy(plugin.IsAppInstalled).ToArray() : GameIds;
            for (int i = 0; i < ids.Length; i++)
            {
                var id = ids[i];
                var tile = NGUITools.AddChild(gameObject, TilePrefab);
                tile.name = id;
                tile.transform.localPosition = new Vector3(0, (ids.Length / 2f - i - 0.5f) * TileStep);
                tile.GetComponentInChildren<UILabel>().text = id;
                tile.AddComponent<UIButtonSimple>().Click += (sender, args) =>
                {
                    if (plugin.IsAppInstalled(id))
                        plugin.RunOtherApp(id);
                    else
                        plugin.ShowOtherApp(id);
                };
            }
        }
    }
}
