using System;
using System.ComponentModel;
using System.Globalization;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.LocalStorage
{
    /// <summary>
    /// Settings kept in PlayerPrefs, so they survive a restart.
    /// </summary>
    public class OptionsProviderBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A stored value is read back as the type of the default (an enum's as its number), so a
        /// bool stays a bool and an int an int.
        /// </summary>
        protected object GetValueOrDefault(string key, object defaultValue)
        {
            if (!PlayerPrefs.HasKey(key))
                return defaultValue;
            var type = defaultValue.GetType();
            return Convert.ChangeType(PlayerPrefs.GetString(key), type.IsEnum ? Enum.GetUnderlyingType(type) : type, CultureInfo.InvariantCulture);
        }

        protected void Save(string key, object value)
        {
            PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
