using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Strip
{
    /// <summary>
    /// A row of items in Strip, dragged sideways and kept between LeftSpring and RightSpring.
    /// </summary>
    public class StripManager : MonoBehaviour
    {
        public float ScaleCoeffForDrag = 1;
        public float ItemGap = 40;
        public GameObject Strip;
        public GameObject LeftSpring;
        public GameObject RightSpring;

        public readonly List<StripItem> Items = new List<StripItem>();

        private float _rowWidth;

        public void AddNewItem(StripItem item)
        {
            Items.Add(item);
            item.Manager = this;
            item.transform.parent = Strip.transform;
        }

        /// <summary>
        /// Lays the items out left to right, the row centred on the strip.
        /// </summary>
        public void Redraw()
        {
            _rowWidth = Items.Sum(item => item.GetComponent<UIWidget>().width + ItemGap) - ItemGap;
            var left = -_rowWidth / 2;
            foreach (var item in Items)
            {
                var width = item.GetComponent<UIWidget>().width;
                item.transform.localPosition = new Vector3(left + width / 2f, 0);
                left += width + ItemGap;
            }
            Drag(0);
        }

        /// <summary>
        /// Moves the row by a drag of dx screen pixels. A row wider than the springs may not leave a
        /// gap inside either spring; a narrower one stays centred between them.
        /// </summary>
        internal void Drag(float dx)
        {
            var position = Strip.transform.localPosition;
            var leftSpring = LeftSpring.transform.localPosition.x;
            var rightSpring = RightSpring.transform.localPosition.x;
            var max = leftSpring + _rowWidth / 2;
            var min = rightSpring - _rowWidth / 2;
            position.x = min > max ? (leftSpring + rightSpring) / 2 : Math.Max(min, Math.Min(max, position.x + dx / ScaleCoeffForDrag));
            Strip.transform.localPosition = position;
        }
    }
}
