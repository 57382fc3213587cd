using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Strip
{
    /// <summary>
    /// An item of a strip; a drag on it moves the whole row.
    /// </summary>
    public class StripItem : MonoBehaviour
    {
        internal StripManager Manager;

        public BoxCollider BoxCollider { get; protected set; }

        private void OnDrag(Vector2 delta)
        {
            if (Manager != null)
                Manager.Drag(delta.x);
        }
    }
}
