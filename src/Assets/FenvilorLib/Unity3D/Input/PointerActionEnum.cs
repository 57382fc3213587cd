namespace Assets.FenvilorLib.Unity3D.Input
{
    /// <summary>
    /// The phase of a pointer or touch action.
    /// </summary>
    public enum PointerActionEnum
    {
        /// <summary>
        /// When touched the screen
        /// </summary>
        Down,
        /// <summary>
        /// When finger lifted from the screen
        /// </summary>
        Up,
        /// <summary>
        /// When finger moving
        /// </summary>
        Move
    }
}
