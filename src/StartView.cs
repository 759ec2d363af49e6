/*
 * Sets up AdMob with a bottom banner and a preloaded rewarded video, and initializes Unity Ads. A
 * completed AdMob reward calls LeidaShow on the Leida object. The empty object is placed at (9.5,
 * 0, 9.5) and turned about its own Y axis every frame.
 */
using UnityEngine;
using admob;
using UnityEngine.Advertisements;

public class StartView : MonoBehaviour {

    public GameObject empty;
    private Admob ad;

    // Use this for initialization
    void Start () {
        ad = Admob.Instance();

        ad.initAdmob("YOUR_ADMOB_BANNER_ID",
            "YOUR_ADMOB_INTERSTITIAL_ID");

        ad.showBannerRelative(AdSize.SmartBanner, AdPosition.BOTTOM_CENTER, 0,
            "defaultBanner");

        //load Rewarded Videos
        ad.loadRewardedVideo("YOUR_ADMOB_REWARDED_VIDEO_ID");
        //register RewardedVideo event 
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        empty.transform.position = new Vector3(9.5f, 0, 9.5f);
    }

    void onRewardedVideoEvent(string eventName, string msg)
    {
        // Only the rewarded event grants LeidaShow; every other rewarded-video event is just
        // logged.
        if (eventName == AdmobEvent.onRewarded)
        {
            GameObject.Find("Leida").GetComponent<Leida>().LeidaShow();
        }
        else
        {
            Debug.Log("handler onRewardedVideoEvent---" + eventName + "  rewarded: " + msg);
        }
    }

    // Update is called once per frame
    void Update () {
        // Scaling by deltaTime gives 25 degrees per second regardless of frame rate.
        empty.transform.Rotate(0, 25 * Time.deltaTime, 0, Space.Self);
    }
}
