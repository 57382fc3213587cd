using System;
using System.IO;
using System.Linq;
using Assets.Scripts.DotsClasses;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The example's scene on a 1280 x 800 screen with its own preferences file, driven by the
    /// example's commands; the output is what the program prints.
    /// </summary>
    public class Game : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();
        private readonly TextWriter _console = Console.Out;
        private readonly bool _ownsPrefsFile;

        public Game(bool showExternalLinks = true, bool isFullVersion = false, bool showAllInOneBanner = false, string prefsFile = null)
        {
            _ownsPrefsFile = prefsFile == null;
            PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
            Console.SetOut(_output);
            Player.PrefsFile = PrefsFile;
            Player.Reset(1280, 800);
            Scene.Build(showExternalLinks, isFullVersion, showAllInOneBanner);
        }

        public string PrefsFile { get; private set; }

        /// <summary>
        /// Runs the commands and returns what they printed.
        /// </summary>
        public string Run(params string[] commands)
        {
            var start = _output.ToString().Length;
            Commands.Run(new StringReader(string.Join("\n", commands)));
            return _output.ToString().Substring(start);
        }

        public GameObject Find(string name, int index = 0)
        {
            return GameObject.All().Where(go => go.name == name).ElementAtOrDefault(index);
        }

        public T Get<T>(string name, int index = 0) where T : class
        {
            return Find(name, index).GetComponent<T>();
        }

        /// <summary>
        /// The screen point of an object of the game page, whose canvas sits at the screen's centre.
        /// </summary>
        public string At(string name)
        {
            var position = Find(name).transform.localPosition;
            return (640 + position.x) + " " + (400 + position.y);
        }

        /// <summary>
        /// The splash, then the categories menu, then the first picture of the category at that tile.
        /// </summary>
        public string OpenCategory(int tile = 0)
        {
            return Run("wait 4", "click PlayButton", "click UICategory(Clone) " + tile);
        }

        /// <summary>
        /// The picture's dots in their order.
        /// </summary>
        public Dot[] Dots()
        {
            return Find("Canvas").GetComponentsInChildren<Dot>();
        }

        /// <summary>
        /// The finger goes down on the first dot and moves onto each next one in turn.
        /// </summary>
        public string Trace()
        {
            var dots = Dots();
            var output = Run("down " + At(dots[0].name));
            foreach (var dot in dots.Skip(1))
                output += Run("move " + At(dot.name));
            return output;
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            if (_ownsPrefsFile)
                File.Delete(PrefsFile);
        }
    }
}
