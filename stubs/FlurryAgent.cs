// Stand-in for the Flurry analytics service: each event is printed instead of sent.
using System;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public void logEvent(string eventId)
    {
        Console.WriteLine("[Analytics] " + eventId);
    }
}
