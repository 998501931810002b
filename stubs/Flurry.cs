// Stand-in for the game's Flurry analytics wrapper (FlurryAnalyticsCheck): logs the event name.
using UnityEngine;

public static class FlurryAnalyticsCheck
{
    public static void StartFlurry(string eventName) => Debug.Log("Flurry: " + eventName);
}
