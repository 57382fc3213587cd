/*
 * StatusNone is -1, so the other dot states count up from zero.
 */
namespace Assets.Scripts.DotsClasses
{
    public enum DotStatus
    {
        StatusNone = -1,
        StatusTarget,
        StatusSource,
        StatusConnected
    }
}
