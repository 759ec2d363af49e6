// Stand-in for the Vungle plug-in: no network; a loaded placement is available until it plays,
// and playing it finishes at once with a completed view.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    static HashSet<string> loaded = new HashSet<string>();

    // Read by the host: what init got, the pause state and the placement played last.
    public static string appID { get; private set; }
    public static string[] placements { get; private set; }
    public static bool paused { get; private set; }
    public static string lastPlayed { get; private set; }

    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string, bool> adPlayableEvent;
    public static event Action<string> onLogEvent;
    public static event Action onInitializeEvent;

    public static void init(string appId, string[] placementIds)
    {
        appID = appId;
        placements = placementIds;
        if (onInitializeEvent != null)
        {
            onInitializeEvent();
        }
    }

    public static void loadAd(string placementID)
    {
        loaded.Add(placementID);
    }

    public static bool isAdvertAvailable(string placementID)
    {
        return loaded.Contains(placementID);
    }

    public static void playAd(string placementID)
    {
        if (!loaded.Remove(placementID))
        {
            return;
        }
        lastPlayed = placementID;
        if (onAdStartedEvent != null)
        {
            onAdStartedEvent(placementID);
        }
        if (onAdFinishedEvent != null)
        {
            onAdFinishedEvent(placementID, new AdFinishedEventArgs { IsCompletedView = true });
        }
    }

    public static void onPause()
    {
        paused = true;
    }

    public static void onResume()
    {
        paused = false;
    }

    // For tests: nothing loaded, no handlers.
    public static void Reset()
    {
        loaded.Clear();
        appID = null;
        placements = null;
        paused = false;
        lastPlayed = null;
        onAdStartedEvent = null;
        onAdFinishedEvent = null;
        adPlayableEvent = null;
        onLogEvent = null;
        onInitializeEvent = null;
    }
}
