using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
    /// <summary>
    /// A heading row: an icon and a label.
    /// </summary>
    public class SettingsTitle : MonoBehaviour
    {
        public string Label
        {
            get { return GetComponentInChildren<UILabel>().text; }
            set { GetComponentInChildren<UILabel>().text = value; }
        }
    }
}
