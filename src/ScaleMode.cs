/// <summary>
/// Five scaling bases, numbered from zero in declaration order.
/// </summary>
public enum ScaleMode
{
    ScreenWidth,
    ScreenHeight,
    MinOfWidthAndHeight,
    MaxOfWidthAndHeight,
    BasedOnOtherWidgetKeepingRatio
}
