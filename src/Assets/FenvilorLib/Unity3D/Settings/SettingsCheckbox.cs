using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
    /// <summary>
    /// A row with a label and a check mark; a tap turns the value over and calls OnChange with it.
    /// </summary>
    public class SettingsCheckbox : MonoBehaviour
    {
        public UILabel Text;
        public GameObject Checkmark;

        public Action<bool> OnChange;

        private bool _value;

        public string Label
        {
            get { return Text.text; }
            set { Text.text = value; }
        }

        public void InitValue(bool value)
        {
            _value = value;
            Checkmark.SetActive(value);
        }

        private void OnClick()
        {
            InitValue(!_value);
            if (OnChange != null) OnChange(_value);
        }
    }
}
