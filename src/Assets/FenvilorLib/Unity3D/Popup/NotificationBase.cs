using Assets.FenvilorLib.Unity3D.LocalStorage;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Popup
{
    /// <summary>
    /// Base of the notices shown to the user; they read and keep their state in the shared options.
    /// </summary>
    public class NotificationBase : MonoBehaviour
    {
        public static OptionsProviderBase Options;
    }
}
