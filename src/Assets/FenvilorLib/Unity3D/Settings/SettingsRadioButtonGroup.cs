/*
 * Builds a single-choice list: assigning RadiobuttonsLabels sizes the widget and adds one
 * SettingsCheckbox row per value, InitValue marks the row whose key equals the value, and a tap on
 * a row runs Select, which re-marks all rows and reports the value through OnChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
    /// <summary>
    /// A title over a choice of values, one row each; a tap marks its value and calls OnChange with it.
    /// </summary>
    public class SettingsRadioButtonGroup : MonoBehaviour
    {
        public UILabel TitleLabel;
        public SettingsCheckbox ButtonPrefab;
        public int RowHeight = 60;

        public Action<IComparable> OnChange;

        private readonly Dictionary<IComparable, SettingsCheckbox> _buttons = new Dictionary<IComparable, SettingsCheckbox>();
        private Dictionary<IComparable, string> _labels;
        private IComparable _value;

        public string Title
        {
            get { return TitleLabel.text; }
            set { TitleLabel.text = value; }
        }

        /// <summary>
        /// Adds a row for each value, named after the value, under the title.
        /// </summary>
        public Dictionary<IComparable, string> RadiobuttonsLabels
        {
            get { return _labels; }
            set
            {
                _labels = value;
                // One row for the title plus one per value; with 3 values and RowHeight 60 the
                // widget is 240 high, the title is centred at 90 and the rows at 30, -30 and -90,
                // the last one ending at the bottom edge.
                var height = (value.Count + 1) * RowHeight;
                GetComponent<UIWidget>().height = height;
                TitleLabel.transform.localPosition = new Vector3(0, height / 2f - RowHeight / 2f);
                var row = 1;
                foreach (var pair in value)
                {
                    var key = pair.Key;
                    var button = NGUITools.AddChild(gameObject, ButtonPrefab.gameObject).GetComponent<SettingsCheckbox>();
                    button.name = key.ToString();
                    button.transform.localPosition = new Vector3(0, height / 2f - (row++ + 0.5f) * RowHeight);
                    button.Label = pair.Value;
                    // The checkbox has already flipped itself before this runs, but Select then
                    // sets every row from the key, so tapping the marked row leaves it marked.
                    button.OnChange = isChecked => Select(key);
                    _buttons[key] = button;
                }
                // Re-applies a value given to InitValue before the rows existed, when there was
                // nothing to mark yet.
                InitValue(_value);
            }
        }

        public void InitValue(IComparable value)
        {
            _value = value;
            foreach (var pair in _buttons)
                pair.Value.InitValue(Equals(pair.Key, value));
        }

        private void Select(IComparable value)
        {
            InitValue(value);
            if (OnChange != null) OnChange(value);
        }
    }
}
