using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Input
{
    /// <summary>
    /// A finger or the mouse at a screen position.
    /// </summary>
    public class Pointer
    {
        public Pointer(int id, PointerActionEnum action, Vector2 position)
        {
            Id = id;
            Action = action;
            Position = position;
        }

        public int Id { get; private set; }
        public PointerActionEnum Action { get; private set; }
        public Vector2 Position { get; private set; }
    }
}
