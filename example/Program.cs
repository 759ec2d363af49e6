// The start: plays the engine's part on the stand-ins in stubs/. It plays the title, the stage
// select and one stage per time given (whole seconds, stage 1 first), and prints what the scripts
// did, read back from the objects.
//   dotnet run --project example -- 3 10 20
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using cn.sharesdk.unity3d;

class Program
{
    static void Main(string[] args)
    {
        // With no arguments, one stage is played for 3 seconds; each argument must be a whole
        // number, or int.Parse throws.
        int[] times = args.Length > 0 ? args.Select(int.Parse).ToArray() : new[] { 3 };

        StartMenu title = Scenes.Title();
        // 2.5 s is 80 frames of Engine.step, so the title scripts' Start, Update and coroutines
        // have run before the overlay and music are read back.
        Engine.Run(2.5f);
        Console.WriteLine("Title: loading overlay " + (GameObject.Find("load") == null ? "gone" : "showing") + ", music " + (title.startSound.isPlaying ? "playing" : "paused"));
        title.StartLevel("StageMenu");

        // The loop goes on only while a stage ends back on "StageMenu"; any other scene left
        // active ends the run.
        for (int stage = 1; SceneManager.GetActiveScene().name == "StageMenu"; stage++)
        {
            ChoiceStage choice = Scenes.StageSelect();
            // One frame, so the stage-select scripts have run Start and Update before their
            // buttons and stars are read.
            Engine.Step();
            Console.Write("Stage select: open 1");
            for (int n = 2; n <= 7; n++)
            {
                Console.Write(Open(n) ? " " + n : "");
            }
            Console.WriteLine();
            // Rows stop at the first stage whose stored best reads 9999.
            for (int n = 1; n <= 7 && PlayerPrefs.GetInt("HighestStage" + n) != 9999; n++)
            {
                Console.WriteLine("  stage " + n + ": best " + PlayerPrefs.GetInt("HighestStage" + n) + " s, " + Stars("Star" + n) + " stars");
            }
            // With the arguments 3 10, for example, the third pass prints the select screen and
            // returns here, since stage 3 is past the two times given.
            if (stage > times.Length || stage > 7)
            {
                return;
            }
            if (stage > 1 && !Open(stage))
            {
                Console.WriteLine("Stage " + stage + " is locked.");
                return;
            }
            // Calls ChoiceStage.Stage1, Stage2 and so on by name with an empty string; the stage
            // played is then read from the scene that call made active, "Stage3" giving 3 after
            // Substring(5).
            typeof(ChoiceStage).GetMethod("Stage" + stage).Invoke(choice, new object[] { "" });
            Play(int.Parse(SceneManager.GetActiveScene().name.Substring(5)), times[stage - 1]);
        }
    }

    static void Play(int stage, int seconds)
    {
        Scenes.Stage(stage);
        Engine.Step();
        GameObject knight = GameObject.Find("Cha_Knight");
        GameObject slime = GameObject.Find("Cha_Slime");
        Console.WriteLine("Stage " + stage + ": slime at " + slime.transform.position);

        EasyJoystick joystick = GameObject.Find("Myjoystick").GetComponent<EasyJoystick>();
        // Only the ground plane counts: the z of the way goes into the stick's y, and the length
        // makes it a unit push, way (3, 0, 4) giving length 5 and stick (0.6, 0.8).
        Vector3 way = slime.transform.position - knight.transform.position;
        float length = (float)Math.Sqrt(way.x * way.x + way.z * way.z);
        joystick.stick = new Vector2(way.x / length, way.z / length);
        Engine.Run(seconds);
        // Centring the stick and stepping once more makes EasyJoystick raise On_JoystickMoveEnd.
        joystick.stick = new Vector2(0, 0);
        Engine.Step();
        Console.WriteLine("  knight at " + knight.transform.position + ", clock " + GameObject.Find("TimeTEXT").GetComponent<Text>().text);

        // The hit is sent to both objects, each with the other as the collision's object; then 8 s
        // (256 frames) run before the over canvas is read.
        knight.SendMessage("OnCollisionEnter", new Collision(slime));
        slime.SendMessage("OnCollisionEnter", new Collision(knight));
        Engine.Run(8);
        Console.WriteLine("  over time " + Text("OverTime") + ", \"" + Text("Tittle") + "\", " + Stars("Star") + " stars, HighestStage" + stage + " = " + PlayerPrefs.GetInt("HighestStage" + stage));

        GameObject over = GameObject.Find("OVERCanvas");
        over.GetComponent<ShareDemo>().Capture();
        // What the share list got is read back from the ShareSDK stub's `shown` field.
        ShareContent shared = over.GetComponent<ShareSDK>().shown;
        Console.WriteLine("  shared: \"" + shared.title + "\" " + shared.titleUrl + " " + shared.imagePath);
        over.GetComponent<StageMenu>().StageScene("StageMenu");
    }

    static bool Open(int stage)
    {
        // A stage counts as open when its button component is enabled.
        return GameObject.Find("Stage" + stage + "Object").GetComponent<Button>().enabled;
    }

    // Stars shown: the images named prefix1..3.
    static int Stars(string prefix)
    {
        int shown = 0;
        for (int i = 1; i <= 3; i++)
        {
            // Each enabled image counts one; Star1 and Star2 shown with Star3 hidden gives 2.
            shown += GameObject.Find(prefix + i).GetComponent<Image>().enabled ? 1 : 0;
        }
        return shown;
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }
}
