/*
 * An immutable holder for one puzzle: its background name, its object name, and its dots as a raw,
 * unparsed JSON array.
 */
using Boomlagoon.JSON;

namespace Assets.Scripts.Models
{
    public class TaskModel
    {
        public TaskModel(string backgroundName, string thingName, JSONArray dots)
        {
            BackgroundName = backgroundName;
            ThingName = thingName;
            Dots = dots;
        }

        public string BackgroundName { get; private set; }
        public string ThingName { get; private set; }
        public JSONArray Dots { get; private set; }
    }
}
