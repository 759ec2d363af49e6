/*
 * Loads the menu or a stage scene from UI buttons, trying to show an ad before each load. ShowAd
 * tries Unity Ads first, then Vungle placement 1, then an AdMob interstitial, and shows nothing if
 * none is ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class StageMenu : MonoBehaviour
{

    void Start()
    {
        // Resets time to normal speed in case an earlier scene left the game paused or slowed.
        Time.timeScale = 1;
    }
    /// <summary>
    /// The scenes argument is ignored; each button method loads its own fixed scene name.
    /// </summary>
    public void StageScene(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("StageMenu");
    }
    public void Stage1(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("Stage1");
    }
    public void Stage2(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("Stage2");
    }
    public void Stage3(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("Stage3");
    }
    public void Stage4(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("Stage4");
    }
    public void Stage5(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("Stage5");
    }
    public void Stage6(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("Stage6");
    }
    public void Stage7(string scenes)
    {
        ShowAd();
        SceneManager.LoadScene("Stage7");
    }
    public void ShowAd()
    {
        // Only the first ready source plays, so each call shows at most one ad.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID_1"))
        {
            Vungle.playAd("VUNGLE_PLACEMENT_ID_1");
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
}
