using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
    /// <summary>
    /// Lays its visible rows out top to bottom on the frame after Reposition is set.
    /// </summary>
    public class SettingsList : MonoBehaviour
    {
        public bool Reposition;
        public float Gap = 10;

        private void Update()
        {
            if (!Reposition)
                return;
            Reposition = false;

            float top = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                var row = transform.GetChild(i);
                if (!row.gameObject.activeSelf)
                    continue;
                var height = row.GetComponent<UIWidget>().height;
                row.localPosition = new Vector3(0, top - height / 2f);
                top -= height + Gap;
            }
        }
    }
}
