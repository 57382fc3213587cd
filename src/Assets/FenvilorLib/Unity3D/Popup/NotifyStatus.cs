/*
 * Two notification levels: Optional is zero and Required is one.
 */
namespace Assets.FenvilorLib.Unity3D.Popup
{
    public enum NotifyStatus
    {
        Optional,
        Required
    }
}
