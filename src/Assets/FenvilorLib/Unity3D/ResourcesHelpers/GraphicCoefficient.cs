using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.ResourcesHelpers
{
    /// <summary>
    /// The art is drawn for a screen 1920 pixels wide; a texture's size divided by the coefficient
    /// fits it to this screen.
    /// </summary>
    public static class GraphicCoefficient
    {
        public static float GetCoefficient()
        {
            return 1920f / Screen.width;
        }
    }
}
