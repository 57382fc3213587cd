/*
 * Four easing modes, numbered from zero in declaration order.
 */
namespace Assets.FenvilorLib.Unity3D.Animations.EasingFunction
{
    public enum EasingMode
    {
        EaseIn,
        EaseOut,
        EaseInOut,
        EaseOutIn
    }
}
