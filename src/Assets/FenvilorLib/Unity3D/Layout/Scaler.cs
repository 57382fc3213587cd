/*
 * Gives its object a uniform x and y scale from the screen size against BaseSize, using the width
 * ratio, the height ratio, or the smaller or larger of the two. Nothing changes until Scale is
 * called.
 */
using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Layout
{
    /// <summary>
    /// Scales its object for the screen, from the size the layout was made for.
    /// </summary>
    public class Scaler : MonoBehaviour
    {
        public ScaleMode ScaleMode = ScaleMode.MinOfWidthAndHeight;
        public Vector2 BaseSize = new Vector2(1280, 800);

        public void Scale()
        {
            // On a 1920 x 1080 screen the width ratio is 1.5 and the height ratio 1.35. The
            // default mode picks 1.35, so the whole layout fits.
            float byWidth = Screen.width / BaseSize.x;
            float byHeight = Screen.height / BaseSize.y;
            float scale;
            switch (ScaleMode)
            {
                case ScaleMode.ScreenWidth:
                    scale = byWidth;
                    break;
                case ScaleMode.ScreenHeight:
                    scale = byHeight;
                    break;
                case ScaleMode.MaxOfWidthAndHeight:
                    scale = Math.Max(byWidth, byHeight);
                    break;
                default:
                    scale = Math.Min(byWidth, byHeight);
                    break;
            }
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
