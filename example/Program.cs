using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: builds the scene on a 1280 x 800 screen and runs the commands read from standard
    /// input, one a line, until the input ends.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Player.Reset(1280, 800);
            Scene.Build();
            Commands.Run(Console.In);
        }
    }
}
