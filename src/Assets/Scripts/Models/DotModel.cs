/*
 * One dot, parsed from string coordinates, with its index and caption. Convert.ToSingle uses the
 * current culture. If any conversion fails, X and Y become float.MaxValue and an error is logged.
 * Index and Caption are assigned after the conversions, so they then keep their defaults (0 and
 * null).
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class DotModel
    {
        public DotModel(string xStr, string yStr, int index, string caption)
        {
            try
            {
                X = Convert.ToSingle(xStr);
                Y = Convert.ToSingle(yStr);
                Index = index;
                Caption = caption;
            }
            catch (Exception)
            {
                X = float.MaxValue;
                Y = float.MaxValue;
                Debug.LogError("DotModel: Can no to convert string to float or other problem in constructor");
            }
        }

        public string Caption { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }
        public int Index { get; private set; }
    }
}
