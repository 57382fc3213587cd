using System.Linq;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
    /// <summary>
    /// Builds a settings list from a prefab for each kind of control.
    /// </summary>
    public class SettingsHelper : MonoBehaviour
    {
        public SettingsList SettingsList;
        public MonoBehaviour[] ControlPrefabs;

        public T AddControl<T>() where T : MonoBehaviour
        {
            var prefab = ControlPrefabs.OfType<T>().First();
            var control = NGUITools.AddChild(SettingsList.gameObject, prefab.gameObject).GetComponent<T>();
            SettingsList.Reposition = true;
            return control;
        }
    }
}
