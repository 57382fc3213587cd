/// <summary>
/// Four ways to extend a box collider, numbered from None as zero.
/// </summary>
public enum BoxColliderExtension
{
    None,
    Equally,
    FillCorner,
    EquallyAndFillCorner
}
