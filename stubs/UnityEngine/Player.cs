// The player's part of the engine stand-in: what a start program calls to run frames and to pass
// the finger, the keys and the focus to the scene.
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>
        /// The file that PlayerPrefs keeps, in the working folder unless set otherwise.
        /// </summary>
        public static string PrefsFile = "PlayerPrefs.txt";

        /// <summary>
        /// Drops the scene and starts again at frame 0 with this screen; stored preferences are
        /// read again, as after a restart.
        /// </summary>
        public static void Reset(int width, int height)
        {
            foreach (var root in GameObject.Roots.ToList())
                Object.Destroy(root);
            GameObject.Roots.Clear();
            Time.FrameCount = 0;
            Screen.width = width;
            Screen.height = height;
            Input.KeysDown.Clear();
            Input.Button = Input.ButtonDown = Input.ButtonUp = false;
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// One frame: Start for the scripts that have not started, then Update for every active
        /// script; a script woken during the frame waits for the next one. Keys and finger presses
        /// last one frame.
        /// </summary>
        public static void Frame()
        {
            Time.FrameCount++;
            var scripts = GameObject.AllComponents<MonoBehaviour>().Where(b => b.Live).ToList();
            foreach (var script in scripts.Where(b => !b.Started && b.Live))
            {
                script.Started = true;
                script.Call("Start");
            }
            foreach (var script in scripts.Where(b => b.Live))
                script.Call("Update");
            Input.KeysDown.Clear();
            Input.ButtonDown = Input.ButtonUp = false;
        }

        public static void KeyDown(KeyCode key)
        {
            Input.KeysDown.Add(key);
        }

        public static void FingerDown(Vector2 position)
        {
            Input.mousePosition = position;
            Input.Button = Input.ButtonDown = true;
        }

        public static void FingerMove(Vector2 position)
        {
            Input.mousePosition = position;
        }

        public static void FingerUp(Vector2 position)
        {
            Input.mousePosition = position;
            Input.Button = false;
            Input.ButtonUp = true;
        }

        /// <summary>
        /// The program goes to the background (true) or comes back (false).
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (var script in GameObject.AllComponents<MonoBehaviour>())
                script.Call("OnApplicationPause", paused);
        }
    }
}
