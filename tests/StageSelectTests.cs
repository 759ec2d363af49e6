/*
 * Checks the stage-select screen: which stages open and how many stars show, from the best-time
 * records, and which scene each button opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageSelectTests : GameTest
{
    static bool Open(int stage)
    {
        return Find<Button>("Stage" + stage + "Object").enabled;
    }

    [Fact]
    public void WithNoRecordsOnlyStageOneIsOpenAndRecordsAreSeeded()
    {
        // A stored 0 is replaced by 9999 like the absent records, so stage 3 stays locked and
        // starless.
        PlayerPrefs.SetInt("HighestStage3", 0);
        Scenes.StageSelect();
        Engine.Step();

        for (int stage = 1; stage <= 7; stage++)
        {
            Assert.Equal(9999, PlayerPrefs.GetInt("HighestStage" + stage));
            Assert.False(Shown("Star" + stage + "1"));
        }
        for (int stage = 2; stage <= 7; stage++)
        {
            Assert.False(Open(stage));
            Assert.True(Shown("Stage" + stage + "Lock"));
        }
    }

    [Fact]
    public void BestTimesOpenTheNextStageAndGiveNestedStars()
    {
        // A best of 6 on stage 1 opens stage 2 with two of three stars; 40 on stage 7 earns all
        // three. The screen also sets timeScale back to 1.
        PlayerPrefs.SetInt("HighestStage1", 6);
        PlayerPrefs.SetInt("HighestStage2", 80);
        PlayerPrefs.SetInt("HighestStage7", 40);
        Time.timeScale = 0;
        Scenes.StageSelect();
        Engine.Step();

        Assert.True(Open(2));
        Assert.True(Shown("Stage2Btn"));
        Assert.False(Shown("Stage2Lock"));
        Assert.True(Shown("Star11"));
        Assert.True(Shown("Star12"));
        Assert.False(Shown("Star13"));

        // 80 is not under stage 2's 80.
        Assert.False(Open(3));
        Assert.False(Shown("Star21"));

        Assert.True(Shown("Star71"));
        Assert.True(Shown("Star72"));
        Assert.True(Shown("Star73"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StageButtonsShowTheLoadingPictureAndLoadTheirScene()
    {
        for (int stage = 1; stage <= 7; stage++)
        {
            ChoiceStage choice = Scenes.StageSelect();
            Engine.Step();
            // Each StageN method is invoked by reflection with an empty string and opens scene
            // StageN.
            typeof(ChoiceStage).GetMethod("Stage" + stage).Invoke(choice, new object[] { "" });
            Assert.True(choice.LoadingPic.GetComponent<Image>().enabled);
            Assert.Equal("Stage" + stage, SceneManager.GetActiveScene().name);
        }

        ChoiceStage back = Scenes.StageSelect();
        // Given StageMenu, Start still opens the Start scene, showing the loading picture first.
        back.Start("StageMenu");
        Assert.True(back.LoadingPic.GetComponent<Image>().enabled);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
    }
}
