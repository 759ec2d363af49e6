using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts Vungle with the Android app ID and three placements, and shows the radar after a
/// completed rewarded view.
/// </summary>
public class vungleScript : MonoBehaviour
{
    private string appID = string.Empty;

    private static Action<string> onAdStartedEvent;
    private static Action<string, AdFinishedEventArgs> onAdFinishedEvent;
    private static Action<string, bool> onAdPlayableEvent;
    private static Action<string> onLogEvent;
    private static Action onInitializeEvent;

    // In the plugin you need to set the iosAppID and androidAppID
    private string iosAppID = "ios_app_id";
    private string androidAppID = "YOUR_VUNGLE_ANDROID_APP_ID";
    private string windowsAppID = "windows_app_id";

    // Use this for initialization
    void Start()
    {
        // Only the Android ID is used. The iOS and Windows IDs are not read here.
        appID = androidAppID;

        var placements = new Dictionary<string, bool>
    {
        { "YOUR_VUNGLE_PLACEMENT_ID_1", false},
        { "YOUR_DEFAULT_PLACEMENT_ID", false},
        {"YOUR_VUNGLE_PLACEMENT_ID_2",false }
    };

        // Only the placement names are passed to init. The bool values in the dictionary go unused
        // here.
        var placementArray = new string[placements.Keys.Count];
        placements.Keys.CopyTo(placementArray, 0);

        Vungle.init(appID, placementArray);
        initializeEventHandlers();
    }

    private void initializeEventHandlers()
    {
        Vungle.onAdStartedEvent += (placementID) =>
        {
        };
        // A reward needs both a rewarded placement and a fully watched ad. A skipped or
        // non-rewarded ad gives nothing.
        Vungle.onAdFinishedEvent += (placementID, args) =>
        {//when an ad finished playing, check if it's being rewarded so you
         //can do somdething like increase a number of coins for the user.
            if (placementID == "YOUR_VUNGLE_PLACEMENT_ID_1" || placementID == "YOUR_VUNGLE_PLACEMENT_ID_2")
            {

                if (args.IsCompletedView)
                {
                    GameObject.Find("Leida").GetComponent<Leida>().LeidaShow();
                    // Loads the second rewarded placement again after each reward, so one is ready
                    // next time.
                    Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID_2");
                }
            }
        };

        Vungle.adPlayableEvent += (placementID, adPlayable) =>
        {
        };

        Vungle.onLogEvent += (log) =>
        {
        };

        Vungle.onInitializeEvent += () =>
        {
        };
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Passes app pause and resume on to Vungle, so a running ad pauses and resumes with the
        // app.
        if (pauseStatus)//when the ad is running, there is every possibility that the app lose its priority, call onPause
        // to pause the ad
            Vungle.onPause();
        else
            Vungle.onResume();
    }
}
