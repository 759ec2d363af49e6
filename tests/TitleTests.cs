/*
 * Checks the title scene: music held back by the loading overlay, the start button, ad setup and
 * the spinning decoration.
 */
using System;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void MusicWaitsForTheLoadingOverlayAndStartOpensTheStageSelect()
    {
        StartMenu menu = Scenes.Title();
        // A sound started before the first frame is stopped, then starts when the load overlay
        // goes at 2 s.
        menu.startSound.Play();
        Engine.Step();
        Assert.False(menu.startSound.isPlaying);

        Engine.Run(1.9f);
        Assert.NotNull(GameObject.Find("load"));
        Assert.False(menu.startSound.isPlaying);
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("load"));
        Assert.True(menu.startSound.isPlaying);

        // StartLevel opens StageMenu, not the stage it is given.
        menu.StartLevel("Stage3");
        Assert.Equal("StageMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TitleSetsUpTheAdsAndSpinsTheDecoration()
    {
        Scenes.Title();
        Engine.Run(1);

        Admob ad = Admob.Instance();
        Assert.Equal("YOUR_ADMOB_BANNER_ID", ad.bannerID);
        Assert.Equal("YOUR_ADMOB_INTERSTITIAL_ID", ad.interstitialID);
        Assert.Equal("defaultBanner", ad.banner);
        Assert.True(ad.isRewardedVideoReady());
        Assert.True(Advertisement.isInitialized);

        Transform decoration = GameObject.Find("empty").transform;
        Assert.Equal("(9.50, 0.00, 9.50)", decoration.position.ToString());
        // After 1 s the decoration faces 25 degrees of yaw, taken as atan2 of forward x over z,
        // and stays level.
        Assert.Equal(25, Math.Atan2(decoration.forward.x, decoration.forward.z) * 180 / Math.PI, 3);
        Assert.Equal(0, decoration.forward.y, 5);
    }
}
