/// <summary>
/// Four rectangle corners, numbered zero to three from LeftTop.
/// </summary>
public enum Position
{
    LeftTop,
    RightTop,
    LeftBottom,
    RightBottom
}
