/*
 * A popup whose panel is fetched in Awake. Init, which needs Awake to have run, moves the panel to
 * the next unused NGUI depth. Application.ShowFullVersionPromo wires the button fields.
 */
using Assets.FenvilorLib.Unity3D.Popup;
using UnityEngine;

namespace Assets.Scripts
{
    public class FullScreenImagePopUp : PopUpBase
    {
        public GameObject YesButton;
        public GameObject CancelButton;
        public GameObject LaterButton;
        public UITexture Message;

        private UIPanel _panel;
        protected override void Awake()
        {
            _panel = GetComponent<UIPanel>();
            if (_panel == null)
            {
                Debug.LogError("FullScreenImagePopUp: Panel not found");
            }
            base.Awake();


        }

        public void Init()
        {
            _panel.depth = UIPanel.nextUnusedDepth;
        }
    }
}
