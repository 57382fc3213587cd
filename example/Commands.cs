/*
 * Drives the program from a text script. Run reads lines, splits each on spaces, echoes it and
 * hands the words to Execute, which picks a scene action by the first word and then calls
 * Player.Frame once. Find, Drag and Print work on the object tree, while Number and Text parse and
 * format numbers with the invariant culture. A line with a bad number, a missing argument or an
 * unknown key name is reported, and the script goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Reads the user's commands, one a line, and runs a frame after each; `wait S` runs S seconds
    /// of frames.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Frames of game time per second. `wait 0.5` becomes Math.Round(0.5 * 60) = 30 frames, and
        /// Drag spreads its move over this many steps.
        /// </summary>
        private const int FramesPerSecond = 60;

        /// <summary>
        /// Loops until ReadLine returns null at the end of input. Only the three caught exception
        /// types become a message; any other exception leaves Run.
        /// </summary>
        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                // RemoveEmptyEntries lets runs of spaces separate words, so `click  Play` gives
                // two words. A blank or all-space line gives none and is skipped without a frame.
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                // The echo rejoins the words with single spaces, so it shows the normalised
                // command, while the error message quotes the raw line.
                Console.WriteLine("> " + string.Join(" ", words));
                try
                {
                    Execute(words);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    Console.WriteLine("[Player] can not run '" + line + "': " + e.Message);
                }
            }
        }

        /// <summary>
        /// A command that leaves the switch normally is followed by exactly one frame. `wait`
        /// returns early, so its own frames replace that one, and an exception while parsing skips
        /// the frame.
        /// </summary>
        private static void Execute(string[] words)
        {
            switch (words[0])
            {
                case "wait":
                    // Zero or negative seconds round to a count below one, and Frames then runs
                    // nothing.
                    Frames((int) Math.Round(Number(words[1]) * FramesPerSecond));
                    return;
                case "tree":
                    // Each root starts at the screen centre with scale 1, so on 1280 x 800 an
                    // object at local (0, 0) prints as (640, 400).
                    foreach (var root in GameObject.Roots.ToList())
                        Print(root, 0, new Vector3(Screen.width / 2f, Screen.height / 2f), 1);
                    break;
                case "click":
                    // An optional third word picks the match by index from 0, so `click Dot 2`
                    // targets the third object named Dot. When there is no target, the click is
                    // skipped but the frame still runs.
                    var target = Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                    if (target != null)
                        target.SendMessage("OnClick");
                    break;
                case "drag":
                    Drag(Find(words[1], 0), Number(words[2]), Number(words[3]));
                    break;
                case "down":
                    Player.FingerDown(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "move":
                    Player.FingerMove(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "up":
                    Player.FingerUp(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "key":
                    // The name must match a KeyCode member exactly. An unknown name throws
                    // ArgumentException, which Run reports.
                    Player.KeyDown((KeyCode) Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "leave":
                    Player.Pause(true);
                    break;
                case "return":
                    Player.Pause(false);
                    break;
                default:
                    Console.WriteLine("[Player] unknown command " + words[0]);
                    break;
            }
            Player.Frame();
        }

        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Player.Frame();
        }

        /// <summary>
        /// The Nth active object of that name, in tree order.
        /// </summary>
        private static GameObject Find(string name, int index)
        {
            // ElementAtOrDefault gives null when fewer than index + 1 objects match, and also for
            // a negative index.
            var found = GameObject.All().Where(go => go.name == name).ElementAtOrDefault(index);
            if (found == null)
                Console.WriteLine("[Player] no active object " + name + " " + index);
            return found;
        }

        /// <summary>
        /// Presses the object, moves it by dx dy screen pixels in steps over one second, releases it.
        /// </summary>
        private static void Drag(GameObject target, float dx, float dy)
        {
            // With no target nothing is sent and no frames run here, though Execute still runs its
            // one frame afterwards.
            if (target == null)
                return;
            // A drag spans 62 frames in all: one after the press, 60 move steps, and Execute's
            // frame after the release.
            target.SendMessage("OnPress", true);
            Player.Frame();
            for (int i = 0; i < FramesPerSecond; i++)
            {
                // Each step sends an equal share, so dx 120 gives 2 pixels a frame.
                target.SendMessage("OnDrag", new Vector2(dx / FramesPerSecond, dy / FramesPerSecond));
                Player.Frame();
            }
            target.SendMessage("OnPress", false);
        }

        /// <summary>
        /// An active object a line, indented: its name, its screen position (0 0 is bottom left) and
        /// what it shows.
        /// </summary>
        private static void Print(GameObject go, int depth, Vector3 origin, float scale)
        {
            // An inactive object prints nothing, and neither do its children.
            if (!go.activeInHierarchy)
                return;
            // Origin is the parent's printed position and scale is the product of the ancestors' x
            // scales. A child at local (100, 0) under a parent at (640, 400) with scale 0.5 prints
            // at (690, 400).
            var position = origin + go.transform.localPosition * scale;
            // This is updated after the position, so an object's own scale affects its size and
            // its children but not where it sits. Only x is used, for both axes.
            scale *= go.transform.localScale.x;
            var line = new StringBuilder(new string(' ', depth * 2) + go.name + " " + position);
            var widget = go.GetComponent<UIWidget>();
            if (widget != null)
                line.Append(" " + Text(widget.width * scale) + "x" + Text(widget.height * scale) + " " + widget.color + " alpha " + Text(widget.alpha));
            var label = widget as UILabel;
            if (label != null)
                line.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
            var texture = widget as UITexture;
            if (texture != null && texture.mainTexture != null)
                line.Append(" texture " + texture.mainTexture.name);
            var panel = go.GetComponent<UIPanel>();
            if (panel != null)
                line.Append(" panel alpha " + Text(panel.alpha));
            var sound = go.GetComponent<UIPlaySound>();
            if (sound != null && sound.audioClip != null)
                line.Append(" clip " + sound.audioClip.name);
            var lineRenderer = go.GetComponent<LineRenderer>();
            // Both ends are placed like the object, through position and the accumulated scale.
            if (lineRenderer != null && (lineRenderer.Points[1].x != 0 || lineRenderer.Points[1].y != 0))
                line.Append(" line " + (position + lineRenderer.Points[0] * scale) + "-" + (position + lineRenderer.Points[1] * scale));
            Console.WriteLine(line);
            foreach (var child in go.transform.Children.ToList())
                Print(child.gameObject, depth + 1, position, scale);
        }

        private static float Number(string text)
        {
            // The decimal separator is a point whatever the machine's locale is.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string Text(float value)
        {
            // Rounds to at most two decimals and drops trailing zeros: 2.5 prints 2.5, 1/3 prints
            // 0.33, and 2 prints 2.
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
