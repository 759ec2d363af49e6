/*
 * Checks a stage's own play: start-up state, pause and resume, the clock, quitting with Escape and
 * walking with the joystick. Clock reads the on-screen time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : GameTest
{
    static string Clock()
    {
        return Find<Text>("TimeTEXT").text;
    }

    [Fact]
    public void StageStartsTheClockMusicAndJoystickAndDropsTheHint()
    {
        // Ten seconds of prior time, a zero timeScale and a disabled joystick show that loading
        // the stage restores play and starts the clock at 00:00.
        Engine.Run(10);
        Time.timeScale = 0;
        GameMenu menu = Scenes.Stage(1);
        EasyJoystick joystick = Find<EasyJoystick>("Myjoystick");
        joystick.enable = false;
        Engine.Step();

        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.overCanvas.enabled);
        Assert.False(menu.pauseCanvas.enabled);
        Assert.Equal("00:00", Clock());
        Assert.True(menu.start.isPlaying);
        Assert.True(joystick.enable);

        // The hint object is still there at 4.9 s and removed by 5 s.
        Engine.Run(4.9f);
        Assert.NotNull(GameObject.Find("zhiyin"));
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("zhiyin"));
    }

    [Fact]
    public void PauseStopsTimeMusicAndKnightAndResumeUndoesIt()
    {
        GameMenu menu = Scenes.Stage(1);
        Engine.Step();
        Transform knight = GameObject.Find("Cha_Knight").transform;
        EasyJoystick joystick = Find<EasyJoystick>("Myjoystick");

        menu.PauseGame();
        Assert.Equal(0, Time.timeScale);
        Assert.False(menu.gameCanvas.enabled);
        Assert.True(menu.pauseCanvas.enabled);
        Assert.False(menu.start.isPlaying);
        Assert.True(menu.pause.isPlaying);
        Assert.False(joystick.enable);
        // Pushing the stick while paused must move nothing, and the clock must not advance.
        joystick.stick = new Vector2(1, 0);
        Engine.Run(1);
        Assert.Equal(0, knight.position.x);
        Assert.Equal("00:00", Clock());

        menu.ResumeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(menu.gameCanvas.enabled);
        Assert.False(menu.pauseCanvas.enabled);
        Assert.True(menu.start.isPlaying);
        Assert.True(joystick.enable);
        Engine.Run(1);
        // One second after resume moves the knight 1.5, the same speed as 3 units in 2 s in the
        // joystick test.
        Assert.Equal(1.5, knight.position.x, 3);
    }

    [Fact]
    public void ClockShowsMinutesAndSecondsSinceTheStageStarted()
    {
        // The stage loads 10.5 s in and the clock counts from the load: 9, 45, 125 and 605 s read
        // 00:09, 00:45, 02:05 and 10:05.
        Engine.Run(10.5f);
        Scenes.Stage(1);
        Engine.Run(9);
        Assert.Equal("00:09", Clock());
        Engine.Run(36);
        Assert.Equal("00:45", Clock());
        Engine.Run(80);
        Assert.Equal("02:05", Clock());
        Engine.Run(5);
        Assert.Equal("02:10", Clock());
        Engine.Run(475);
        Assert.Equal("10:05", Clock());

        // With timeScale 0 the clock holds.
        Time.timeScale = 0;
        Engine.Run(3);
        Assert.Equal("10:05", Clock());
    }

    [Fact]
    public void TwoEscapesWithinTwoSecondsQuit()
    {
        Scenes.Stage(1);
        Engine.Step();
        // Presses 3 s plus a frame apart do not quit; 1.5 s apart they do.
        Engine.Press(KeyCode.Escape);
        Engine.Step();
        Engine.Run(3);
        Engine.Press(KeyCode.Escape);
        Engine.Step();
        Assert.False(Application.quitCalled);

        Engine.Press(KeyCode.Escape);
        Engine.Step();
        Engine.Run(1.5f);
        Engine.Press(KeyCode.Escape);
        Engine.Step();
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void JoystickWalksTheKnightWithTheCameraAndReleaseStopsIt()
    {
        Scenes.Stage(1);
        Engine.Step();
        GameObject knight = GameObject.Find("Cha_Knight");
        Transform camera = GameObject.Find("Main Camera").transform;
        // A second joystick under another name must not steer the knight.
        EasyJoystick other = new GameObject("OtherJoystick").AddComponent<EasyJoystick>();
        other.stick = new Vector2(0, 1);
        Engine.Run(1);
        Assert.Equal("(0.00, 0.00, 0.00)", knight.transform.position.ToString());

        other.stick = new Vector2(0, 0);
        EasyJoystick joystick = Find<EasyJoystick>("Myjoystick");
        joystick.stick = new Vector2(1, 0);
        Engine.Run(2);
        Assert.Equal("(3.00, 0.00, 0.00)", knight.transform.position.ToString());
        Assert.Equal(1, knight.GetComponent<Animator>().GetFloat("walk"));
        Assert.True(knight.GetComponent<AudioSource>().enabled);
        // The camera follows at offset (0, 3, -2) from the knight.
        Assert.Equal("(3.00, 3.00, -2.00)", camera.position.ToString());

        joystick.stick = new Vector2(0, 0);
        Engine.Step();
        Assert.Equal(0, knight.GetComponent<Animator>().GetFloat("walk"));
        Assert.False(knight.GetComponent<AudioSource>().enabled);
        // Releasing the stick stops the walk animation and footstep sound and freezes the body.
        Assert.Equal(RigidbodyConstraints.FreezeAll, knight.GetComponent<Rigidbody>().constraints);
    }
}
