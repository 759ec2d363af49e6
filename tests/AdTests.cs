/*
 * Drives a stage's radar and its ad flows against the three ad stubs. Stage loads stage 1, caches
 * its radar in leida and runs past the first blink. Redrawn, RewardShown and LoadingShown read
 * that cached radar, so Stage or TitleThenStage must run first. Each test readies a network
 * through its stub, presses a radar or between-stage button, then checks which stub served and
 * whether the radar blinked again.
 */
using System;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdTests : GameTest
{
    static Leida leida;

    // A stage 6 s in: the first radar blink is over.
    static GameMenu Stage()
    {
        GameMenu menu = Scenes.Stage(1);
        leida = Find<Leida>("Leida");
        Engine.Run(6);
        return menu;
    }

    // The title first, as the game starts, then a stage.
    static void TitleThenStage()
    {
        Scenes.Title();
        // One step lets the title's setup run, readying AdMob's rewarded video and Unity Ads,
        // before Stage1 replaces the scene.
        Engine.Step();
        SceneManager.LoadScene("Stage1");
        Stage();
    }

    // The radar blinks again: its sound comes on half a second after LeidaShow.
    static bool Redrawn()
    {
        // 0.6 s is just past that 0.5 s delay, so a LeidaShow started by the ad callback is
        // caught; with none, the sound stays off and this gives false.
        Engine.Run(0.6f);
        return leida.Point.GetComponent<AudioSource>().enabled;
    }

    static bool RewardShown()
    {
        Engine.Step();
        return leida.RewardVideo.GetComponent<Image>().enabled && leida.RewardBtn.enabled;
    }

    static bool LoadingShown()
    {
        return leida.RewardLoading.GetComponent<Image>().enabled && leida.RLoading.enabled;
    }

    [Fact]
    public void RadarPointsAtTheSlimeAndBlinksThreeTimes()
    {
        Vector3[] slimes = { new Vector3(10, -0.5f, 0), new Vector3(0, -0.5f, 10), new Vector3(0, -0.5f, -10) };
        Vector3[] arrows = { new Vector3(89, 7, 0), new Vector3(-5, 101, 0), new Vector3(-5, -87, 0) };
        for (int i = 0; i < slimes.Length; i++)
        {
            // Resetting per case restarts Time.time at 0, which the loop's 2 s bound is measured
            // from.
            Engine.Reset();
            Scenes.Stage(1);
            Engine.Step();
            GameObject.Find("Cha_Slime").transform.position = slimes[i];
            Leida radar = Find<Leida>("Leida");
            Image point = radar.Point.GetComponent<Image>();
            int blinks = 0;
            // The update part runs after each body, so was holds the previous frame's state and
            // only off-to-on changes count; the loop runs at least 2 s, then while the blink sound
            // is on.
            for (bool was = false; Time.time < 2 || radar.Point.GetComponent<AudioSource>().enabled; was = point.enabled)
            {
                Engine.Step();
                blinks += point.enabled && !was ? 1 : 0;
            }
            Assert.Equal(3, blinks);
            Assert.Equal(arrows[i].ToString(), radar.Point.transform.localPosition.ToString());
            Assert.True(radar.RewardVideo.GetComponent<Image>().enabled);
            Assert.True(radar.RewardVideo.GetComponent<Button>().enabled);
            Assert.Equal("defaultBanner", Admob.Instance().banner);
        }
    }

    [Fact]
    public void RewardButtonShowsWhileAnyRewardedAdIsReady()
    {
        GameMenu menu = Stage();
        Engine.Step();
        Assert.True(LoadingShown());
        Assert.False(RewardShown());

        // Each action readies exactly one source: Unity Ads by initializing, AdMob's rewarded
        // video, or one of the two Vungle placements.
        Action[] networks =
        {
            () => Advertisement.Initialize("id"),
            () => Admob.Instance().loadRewardedVideo("id"),
            () => Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID_1"),
            () => Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID_2")
        };
        foreach (Action ready in networks)
        {
            Advertisement.Reset();
            Admob.Reset();
            Vungle.Reset();
            ready();
            Assert.True(RewardShown());
            Assert.False(LoadingShown());
        }

        // Pausing hides both the button and the loading hint, and neither returns after resume,
        // even once a fresh blink has run.
        menu.PauseGame();
        Assert.False(RewardShown());
        Assert.False(LoadingShown());
        menu.ResumeGame();
        leida.LeidaShow();
        Engine.Run(0.6f);
        Assert.False(RewardShown());
        Assert.False(LoadingShown());
    }

    [Fact]
    public void LoadingHintPausesAndLoadsAdsAndClosingResumes()
    {
        GameMenu menu = Stage();
        EasyJoystick joystick = Find<EasyJoystick>("Myjoystick");
        // Besides pausing the game and showing the hint with its close button, the click asks
        // AdMob and Vungle placement 2 to load.
        leida.RloadingClick();
        Assert.Equal(0, Time.timeScale);
        Assert.False(menu.start.isPlaying);
        Assert.False(joystick.enable);
        Assert.False(leida.PauseBtn.enabled);
        Assert.True(leida.RewardTishi.GetComponent<Image>().enabled);
        Assert.True(leida.TishiClose.GetComponent<Image>().enabled);
        Assert.True(Admob.Instance().isRewardedVideoReady());
        Assert.True(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID_2"));

        leida.CloseRewardTishi();
        Assert.Equal(1, Time.timeScale);
        Assert.True(menu.start.isPlaying);
        Assert.True(joystick.enable);
        Assert.True(leida.PauseBtn.enabled);
        Assert.False(leida.RewardTishi.GetComponent<Image>().enabled);
        Assert.False(leida.TishiClose.GetComponent<Image>().enabled);
    }

    [Fact]
    public void UnityAdsRewardedVideoRedrawsTheRadarFirst()
    {
        TitleThenStage();
        // The title initialized Unity Ads, so it serves first; AdMob's rewarded video staying
        // ready shows AdMob was not used.
        leida.RewardVideoClick();
        Assert.Equal("rewardedVideo", Advertisement.lastShown);
        Assert.True(Admob.Instance().isRewardedVideoReady());
        Assert.True(Redrawn());
    }

    [Fact]
    public void VungleRewardedVideoRedrawsTheRadarAndLoadsAgain()
    {
        // With no title scene, Unity Ads is not initialized; the loading click is what readies
        // Vungle placement 2 and AdMob.
        Stage();
        leida.RloadingClick();
        leida.CloseRewardTishi();
        Assert.True(RewardShown());
        leida.RewardVideoClick();
        Assert.Equal("YOUR_VUNGLE_PLACEMENT_ID_2", Vungle.lastPlayed);
        Assert.True(Admob.Instance().isRewardedVideoReady());
        Assert.True(Redrawn());
        // The stub drops a placement when it plays, so availability now means the reward path
        // loaded it again.
        Assert.True(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID_2"));
    }

    [Fact]
    public void AdMobRewardedVideoRedrawsTheRadarThroughTheTitleHandler()
    {
        TitleThenStage();
        // With Unity Ads cleared, AdMob's rewarded video is the source used.
        Advertisement.Reset();
        leida.RewardVideoClick();
        Assert.Equal("rewardedVideo", Admob.Instance().lastShown);
        Assert.True(Redrawn());
    }

    [Fact]
    public void OtherVunglePlacementsDrawNothing()
    {
        Stage();
        // The between-stage ad plays a different placement, and finishing it must not start a
        // blink.
        Find<StageMenu>("OVERCanvas").ShowAd();
        Assert.Equal("VUNGLE_PLACEMENT_ID_1", Vungle.lastPlayed);
        Assert.False(Redrawn());
    }

    [Fact]
    public void StageButtonsLoadTheirScenes()
    {
        Scenes.Stage(1);
        StageMenu menu = Find<StageMenu>("OVERCanvas");
        // Given Stage1, StageScene still opens StageMenu; each StageN method, called by reflection
        // with an empty string, opens scene StageN.
        menu.StageScene("Stage1");
        Assert.Equal("StageMenu", SceneManager.GetActiveScene().name);
        for (int stage = 1; stage <= 7; stage++)
        {
            typeof(StageMenu).GetMethod("Stage" + stage).Invoke(menu, new object[] { "" });
            Assert.Equal("Stage" + stage, SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void BetweenStagesAtMostOneAdShowsInOrder()
    {
        Stage();
        StageMenu menu = Find<StageMenu>("OVERCanvas");
        // Each ShowAd call shows at most one ad, tried as Unity Ads video, then Vungle placement
        // 1, then AdMob interstitial.
        Advertisement.Initialize("id");
        menu.ShowAd();
        Assert.Equal("video", Advertisement.lastShown);
        Assert.Null(Vungle.lastPlayed);

        Advertisement.Reset();
        menu.ShowAd();
        Assert.Equal("VUNGLE_PLACEMENT_ID_1", Vungle.lastPlayed);
        Assert.True(Admob.Instance().isInterstitialReady());

        // The stub removed placement 1 when it played, and this call shows the AdMob interstitial.
        menu.ShowAd();
        Assert.Equal("interstitial", Admob.Instance().lastShown);

        Vungle.Reset();
        Admob.Reset();
        menu.ShowAd();
        Assert.Null(Advertisement.lastShown);
        Assert.Null(Vungle.lastPlayed);
        Assert.Null(Admob.Instance().lastShown);
    }

    [Fact]
    public void VungleScriptStartsVungleAndPassesPauses()
    {
        Stage();
        Assert.Equal("YOUR_VUNGLE_ANDROID_APP_ID", Vungle.appID);
        Assert.Equal(new[] { "YOUR_VUNGLE_PLACEMENT_ID_1", "YOUR_DEFAULT_PLACEMENT_ID", "YOUR_VUNGLE_PLACEMENT_ID_2" }, Vungle.placements);

        // Pause messages reach Vungle's onPause and onResume.
        GameObject.Find("vungleScript").SendMessage("OnApplicationPause", true);
        Assert.True(Vungle.paused);
        GameObject.Find("vungleScript").SendMessage("OnApplicationPause", false);
        Assert.False(Vungle.paused);
    }
}
