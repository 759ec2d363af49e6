/*
 * Shows a radar marker that blinks the direction from Knight to Slime, and offers rewarded video
 * ads to show it again. Start runs the radar once after one second. LeidaShow places Point on a
 * circle and starts a coroutine that blinks it, then restores the reward button and shows an AdMob
 * banner. Update chooses between the reward button and a loading button from ad readiness, but
 * only while time runs and no blink is under way. RloadingClick pauses the game behind a hint
 * panel and requests ads, and CloseRewardTishi undoes that pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class Leida : MonoBehaviour {

    public GameObject Knight;
    public GameObject Slime;
    public GameObject Point;
    public GameObject RewardVideo;
    public GameObject RewardLoading;
	public GameObject RewardTishi;
    public GameObject TishiClose;

    public AudioSource start;
    public AudioSource pause;

    public Button PauseBtn;
    public Button RewardBtn;
    public Button RLoading;

    // Use this for initialization
    void Start () {
       StartCoroutine(StartLeidaShow(1.0f));
    }
	
	// Update is called once per frame
	void Update () {
        // Point's AudioSource is enabled only for the length of the blink in wait, so it serves as
        // the "radar running" flag. While a blink runs or the game is paused (timeScale 0), both
        // buttons are hidden.
        if((Time.timeScale ==1)&&((!Point.GetComponent<AudioSource>().enabled))){
            if(Advertisement.IsReady("rewardedVideo")||admob.Admob.Instance().isRewardedVideoReady()||Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID_1")||Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID_2"))
            {
                RewardVideo.GetComponent<Image>().enabled = true;
                RewardBtn.enabled = true;
                RewardLoading.GetComponent<Image>().enabled = false;
                RLoading.enabled = false;
            }
            else
            {
                RewardVideo.GetComponent<Image>().enabled = false;
                RewardBtn.enabled = false;
                RewardLoading.GetComponent<Image>().enabled = true;
                RLoading.enabled = true;
            }
        }
        else
        {
            RewardVideo.GetComponent<Image>().enabled = false;
            RewardBtn.enabled = false;
            RewardLoading.GetComponent<Image>().enabled = false;
            RLoading.enabled = false;
        }
    }

    public void LeidaShow()
    {
        RewardVideo.GetComponent<Image>().enabled = false;
        RewardVideo.GetComponent<Button>().enabled = false;

		// The position uses x and z, the ground plane, so height differences between the two
		// objects are ignored.
		Vector2 playerPosition = new Vector2 (Knight.transform.position.x, Knight.transform.position.z);
		Vector2 partnerPosition = new Vector2 (Slime.transform.position.x, Slime.transform.position.z);
		Vector2 fromPlayerToPartner = partnerPosition - playerPosition;

		// Vector2.Angle is unsigned (0 to 180 degrees), so the sign of y chooses the upper or
		// lower half of the circle. The factor 3.1415926F / 180 converts degrees to radians.
		// Example: a direction of (0, -1) gives 90 degrees with y < 0, so Point goes to (-5, 7 -
		// 94) = (-5, -87), which is 94 units below (-5, 7).
		if (fromPlayerToPartner.y > 0) {
			Point.transform.localPosition = new Vector3 (-5 + 94 * Mathf.Cos (Vector2.Angle (new Vector2 (1, 0), fromPlayerToPartner) * 3.1415926F / 180), 7 + 94 * Mathf.Sin (Vector2.Angle (new Vector2 (1, 0), fromPlayerToPartner) * 3.1415926F / 180), 0);
		} else {
			Point.transform.localPosition = new Vector3 (-5 + 94 * Mathf.Cos (Vector2.Angle (new Vector2 (1, 0), fromPlayerToPartner) * 3.1415926F / 180), 7 - 94 * Mathf.Sin (Vector2.Angle (new Vector2 (1, 0), fromPlayerToPartner) * 3.1415926F / 180), 0);

		}

        // 0.65 seconds is the length of each on or off phase of the blink.
        StartCoroutine(wait(0.65f));
        

    }

    /// <summary>
    /// Networks are tried in this order: Unity Ads, Vungle 1, Vungle 2, then AdMob. Only the Unity
    /// Ads path redraws the radar here; vungleScript and StartView redraw it for the others.
    /// </summary>
    public void RewardVideoClick()
    {

        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowRewardedVideo();
            
        }
        else  if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID_1"))
        {
            Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID_1");
        }
        else if (Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID_2"))
        {
            Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID_2");
        }
        else if(admob.Admob.Instance().isRewardedVideoReady())
        {
            admob.Admob.Instance().showRewardedVideo();
        }
        
    }


    public void RloadingClick()
    {
            
        // Switching this AudioSource off lets Update treat the radar as idle again once time
        // resumes.
        Point.GetComponent<AudioSource>().enabled = false;
        // Asks AdMob and the second Vungle placement to load, so that Update can find an ad ready
        // after the hint panel closes.
        admob.Admob.Instance().loadRewardedVideo("YOUR_ADMOB_REWARDED_AD_UNIT_ID");
        Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID_2");

        pause.enabled = true;
        pause.Play();
        start.Pause();
        // With timeScale at 0, Update hides both reward buttons while the hint panel is open.
        Time.timeScale = 0;

        // The pause and loading buttons stay disabled until CloseRewardTishi turns them back on.
        PauseBtn.enabled = false;
        RLoading.enabled = false;
        RewardTishi.GetComponent<Image>().enabled = true;
        RewardTishi.GetComponent<Button>().enabled = true;
        TishiClose.GetComponent<Image>().enabled = true;
        GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = false;
    }


    /// <summary>
    /// Reverses RloadingClick. Once timeScale is back to 1, Update decides again which reward
    /// button to show.
    /// </summary>
    public void CloseRewardTishi()
    {
        pause.enabled = false;
        start.Play();
        Time.timeScale = 1;

        PauseBtn.enabled = true;
        RLoading.enabled = true;
        RewardTishi.GetComponent<Image>().enabled = false;
        RewardTishi.GetComponent<Button>().enabled = false;
        TishiClose.GetComponent<Image>().enabled = false;
        GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = true;

    }


    IEnumerator wait(float waitTime)
    {
        // WaitForSeconds counts scaled time, so the blink stops while the game is paused. The full
        // run takes 0.5 + 6 × 0.65 = 4.4 seconds of game time and gives three visible flashes.
        yield return new WaitForSeconds(0.5f);
            
        Point.GetComponent<Image>().enabled = true;
        Point.GetComponent<AudioSource>().enabled = true;
        yield return new WaitForSeconds(waitTime);
        Point.GetComponent<Image>().enabled = false;
        yield return new WaitForSeconds(waitTime);
        Point.GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(waitTime);
        Point.GetComponent<Image>().enabled = false;
        yield return new WaitForSeconds(waitTime);
        Point.GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(waitTime);
        Point.GetComponent<Image>().enabled = false;
        // Clearing the flag hands the button display back to Update.
        Point.GetComponent<AudioSource>().enabled = false;

        // The reward button is re-enabled only after the blink ends, so it cannot restart the
        // radar while the radar is running.
        RewardVideo.GetComponent<Image>().enabled = true;
        RewardVideo.GetComponent<Button>().enabled = true;

        admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");


    }

    /// <summary>
    /// The delay is in scaled seconds, like the waits in wait.
    /// </summary>
    IEnumerator StartLeidaShow(float Sttime)
    {
        yield return new WaitForSeconds(Sttime);
        LeidaShow();
    }
    //显示视频广告
    private void ShowRewardedVideo() {
        ShowOptions options = new ShowOptions();
        // Advertisement.Show reports Finished, Skipped or Failed through this callback.
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }
    private void HandleShowResult(ShowResult result)
    {
        // Only a fully watched ad runs the radar again; skipped or failed ads give nothing.
        if (result == ShowResult.Finished)
        {
            LeidaShow();
        }
    }
}
