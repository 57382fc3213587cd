using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Popup
{
    /// <summary>
    /// The banner that offers the maker's all-in-one app; ApplicationBase wires its buttons.
    /// </summary>
    public class GetFullVersionAllInOneBanner : PopUpBase
    {
        public GameObject OpenButton;
        public GameObject CloseButton;
        public string AppId;
    }
}
