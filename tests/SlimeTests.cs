/*
 * Checks the chase itself: where the slime spawns, what touching it does to the end screen, stars,
 * title text and stored best time, the close-up camera and banner timing, and sharing. Finish
 * replays a stage from time 0, touches at the given second and counts the stars shown. Only the
 * base constructor clears PlayerPrefs, so records from one Finish carry into the next in the same
 * test.
 */
using System.IO;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlimeTests : GameTest
{
    // Plays a stage to the touch at the given second and 8 s of its ending; gives the stars shown.
    static int Finish(int stage, int seconds)
    {
        Engine.Reset();
        Scenes.Stage(stage);
        Engine.Run(seconds);
        Touch();
        Engine.Run(8);
        return (Shown("Star1") ? 1 : 0) + (Shown("Star2") ? 1 : 0) + (Shown("Star3") ? 1 : 0);
    }

    static void Touch()
    {
        GameObject knight = GameObject.Find("Cha_Knight");
        GameObject slime = GameObject.Find("Cha_Slime");
        // Each side gets OnCollisionEnter naming the other, as a real collision would deliver it.
        knight.SendMessage("OnCollisionEnter", new Collision(slime));
        slime.SendMessage("OnCollisionEnter", new Collision(knight));
    }

    static string Title()
    {
        return Find<Text>("Tittle").text;
    }

    [Fact]
    public void SlimeSpawnsOnAMazeEdgeOfItsStage()
    {
        // The slime sits on the edge line where x or z equals green (10 up to stage 4, 12 after),
        // with the other coordinate from lowest to green minus 1; stage 4 gives 7 to 9 on edge 10.
        int[] lowest = { 0, 0, 0, 7, 9, 9, 9 };
        for (int stage = 1; stage <= 7; stage++)
        {
            int green = stage <= 4 ? 10 : 12;
            for (int i = 0; i < 10; i++)
            {
                Engine.Reset();
                Scenes.Stage(stage);
                Engine.Step();
                Vector3 at = GameObject.Find("Cha_Slime").transform.position;
                float other = at.x == green ? at.z : at.x;
                Assert.True(at.x == green || at.z == green);
                Assert.InRange(other, lowest[stage - 1], green - 1);
                Assert.Equal(-0.5f, at.y);
            }
        }
    }

    [Fact]
    public void TouchingTheSlimeEndsTheStageAndKeepsTheBestTime()
    {
        // Seeding 9999 makes any finish a new best; 3 s replaces it, and the later 10 s finish
        // leaves 3 in place.
        PlayerPrefs.SetInt("HighestStage1", 9999);
        Assert.Equal(3, Finish(1, 3));
        Assert.Equal("00:03", Find<Text>("OverTime").text);
        Assert.Equal("大神，收下我的膝盖！", Title());
        Assert.Equal(3, PlayerPrefs.GetInt("HighestStage1"));
        Assert.True(Find<Canvas>("OVERCanvas").enabled);
        Assert.False(Find<Canvas>("GameCanvas").enabled);
        Assert.False(Find<EasyJoystick>("Myjoystick").enable);
        Assert.True(Find<Animation>("Cha_Slime").IsPlaying("GreenDead"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Find<Rigidbody>("Cha_Knight").constraints);
        Assert.True(Find<AudioSource>("OVER").isPlaying);
        Assert.False(Find<AudioSource>("GameCanvas").isPlaying);

        Assert.Equal(1, Finish(1, 10));
        Assert.Equal(3, PlayerPrefs.GetInt("HighestStage1"));
    }

    [Fact]
    public void TimeBandsGiveTitleAndStars()
    {
        // In stage 1, finishes at 3 and 4 s give three stars, 5 and 8 two, 9 one, and 5100 none
        // with an empty title.
        Assert.Equal(3, Finish(1, 4));
        Assert.Equal(2, Finish(1, 5));
        Assert.Equal("洪荒之力觉醒！", Title());
        Assert.Equal(2, Finish(1, 8));
        Assert.Equal(1, Finish(1, 9));
        Assert.Equal("一看你就是老司机！", Title());
        Assert.Equal(0, Finish(1, 5100));
        Assert.Equal("", Title());

        // Stage 6 has its own bands: 36 s still earns two stars.
        PlayerPrefs.SetInt("HighestStage6", 9999);
        Assert.Equal(2, Finish(6, 36));
        Assert.Equal(36, PlayerPrefs.GetInt("HighestStage6"));
    }

    [Fact]
    public void TouchGivesACloseUpAndTheBannerGoes38SecondsLater()
    {
        Scenes.Stage(1);
        Engine.Step();
        Find<EasyJoystick>("Myjoystick").stick = new Vector2(1, 0);
        Engine.Run(3);
        Find<EasyJoystick>("Myjoystick").stick = new Vector2(0, 0);
        Engine.Step();
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.Equal(3, camera.position.y);

        Touch();
        // Height 1.5 plus a horizontal offset of length 5 (5² = 25) with zero dot product against
        // the knight-to-slime line puts the camera square to the side.
        Assert.Equal(1.5f, camera.position.y);
        // The close-up stands 5 to the knight's side, square to the line toward the slime.
        Vector3 side = camera.position - GameObject.Find("Cha_Knight").transform.position;
        Vector3 toSlime = GameObject.Find("Cha_Slime").transform.position - GameObject.Find("Cha_Knight").transform.position;
        Assert.Equal(25, side.x * side.x + side.z * side.z, 2);
        Assert.Equal(0, side.x * toSlime.x + side.z * toSlime.z, 3);
        // The banner is still up 3.75 s after the touch and gone 0.1 s later, when the camera is
        // back at height 3.
        Engine.Run(3.75f);
        Assert.Equal("defaultBanner", admob.Admob.Instance().banner);
        Engine.Run(0.1f);
        Assert.Null(admob.Admob.Instance().banner);
        Assert.Equal(3, camera.position.y);
    }

    [Fact]
    public void ShareSendsTheTimeTheLinkAndAScreenshot()
    {
        Finish(1, 3);
        GameObject over = GameObject.Find("OVERCanvas");
        over.GetComponent<ShareDemo>().Capture();

        ShareContent content = over.GetComponent<ShareSDK>().shown;
        // The time leads both text and title, the text ends with the link, and the screenshot file
        // exists on disk.
        Assert.StartsWith("00:03！", content.text);
        Assert.StartsWith("00:03!", content.title);
        Assert.StartsWith("https://", content.titleUrl);
        Assert.EndsWith(content.titleUrl, content.text);
        Assert.EndsWith("/Shot4Share.png", content.imagePath);
        Assert.True(File.Exists(content.imagePath));
    }
}
