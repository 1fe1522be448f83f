// Stand-in for the analytics and Facebook SDKs (not the real ones): an event is written as a line.
using UnityEngine;

public static class CustomAnalytics
{
    public static void logDesignEvent(string eventName) { Debug.Log("Analytics: " + eventName); }
}

namespace Facebook.Unity { }
