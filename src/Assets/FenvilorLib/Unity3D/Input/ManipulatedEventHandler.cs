/*
 * Delegate type for handlers taking a sender and a list of Pointer values.
 */
using System.Collections.Generic;

namespace Assets.FenvilorLib.Unity3D.Input
{
    public delegate void ManipulatedEventHandler(object sender, List<Pointer> args);
}
