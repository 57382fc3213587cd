/*
 * Two popup layouts: full screen is zero and centered is one.
 */
namespace Assets.FenvilorLib.Unity3D.Popup
{
    public enum TextPopupType
    {
        FullScreenPopup,
        CenteredPopup
    }
}
