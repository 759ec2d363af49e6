// The engine's part in building the game's scenes. Unity loads them from scene files that are not
// here; each is built in code with the objects, components and field values that the scripts look
// up, so the start and the tests run the scripts joined the same way.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using cn.sharesdk.unity3d;

public static class Scenes
{
    /// <summary>
    /// "Start": the title with its loading overlay, music and spinning decoration.
    /// </summary>
    public static StartMenu Title()
    {
        StartMenu menu = new GameObject("StartMenu").AddComponent<StartMenu>();
        Fill(menu);
        Fill(new GameObject("StartView").AddComponent<StartView>());
        return menu;
    }

    /// <summary>
    /// "StageMenu": every stage button, star and the loading picture starts hidden; locks show.
    /// </summary>
    public static ChoiceStage StageSelect()
    {
        ChoiceStage choice = new GameObject("ChoiceStage").AddComponent<ChoiceStage>();
        Fill(choice);
        foreach (FieldInfo field in typeof(ChoiceStage).GetFields())
        {
            if (field.FieldType == typeof(GameObject) && !field.Name.EndsWith("Lock"))
            {
                Hide((GameObject)field.GetValue(choice));
            }
        }
        return choice;
    }

    /// <summary>
    /// "Stage1".."Stage7": knight, slime, clock, joystick, radar, ads, the over and pause canvases.
    /// </summary>
    public static GameMenu Stage(int n)
    {
        GameObject camera = new GameObject("Main Camera");
        GameObject game = new GameObject("GameCanvas");
        GameMenu menu = game.AddComponent<GameMenu>();
        menu.gameCanvas = game.AddComponent<Canvas>();
        menu.start = game.AddComponent<AudioSource>();
        GameObject over = new GameObject("OVERCanvas");
        menu.overCanvas = over.AddComponent<Canvas>();
        menu.pauseCanvas = new GameObject("PauseCanvas").AddComponent<Canvas>();
        Fill(menu);

        GameObject clock = new GameObject("TimeTEXT");
        clock.AddComponent<TimeScript>().TimeTEXT = clock.AddComponent<Text>();

        GameObject knight = new GameObject("Cha_Knight");
        knight.tag = "Knight";
        knight.AddComponent<Animator>();
        knight.AddComponent<Rigidbody>();
        Move move = knight.AddComponent<Move>();
        move.jiaobu = knight.AddComponent<AudioSource>();
        move.ViewCamera = camera;

        GameObject slime = new GameObject("Cha_Slime");
        slime.tag = "Slime";
        slime.AddComponent<Animation>();
        dynamic ending = slime.AddComponent(typeof(Move).Assembly.GetType("Cha_SlimeStage" + n));
        ending.Cha_Slime = slime;
        ending.GameAudio = menu.start;
        ending.Green = n <= 4 ? 10 : 12;
        Fill(ending);
        Hide(ending.Star1, ending.Star2, ending.Star3);

        new GameObject("Myjoystick").AddComponent<EasyJoystick>();

        Leida leida = new GameObject("Leida").AddComponent<Leida>();
        leida.Knight = knight;
        leida.Slime = slime;
        leida.start = menu.start;
        leida.pause = menu.pause;
        leida.PauseBtn = menu.PAUSE;
        leida.RewardVideo = Make("RewardVideo");
        leida.RewardBtn = leida.RewardVideo.GetComponent<Button>();
        leida.RewardLoading = Make("RewardLoading");
        leida.RLoading = leida.RewardLoading.GetComponent<Button>();
        Fill(leida);
        Hide(leida.Point, leida.RewardTishi, leida.TishiClose);

        new GameObject("vungleScript").AddComponent<vungleScript>();

        over.AddComponent<ShareSDK>();
        over.AddComponent<ShareDemo>().overTimetext = ending.OverTime;
        over.AddComponent<StageMenu>();
        return menu;
    }

    /// <summary>
    /// Gives each empty public GameObject, Text, AudioSource, Canvas or Button field a new object
    /// named after the field.
    /// </summary>
    public static void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            Type type = field.FieldType;
            if (field.GetValue(script) != null)
            {
                continue;
            }
            if (type == typeof(GameObject))
            {
                field.SetValue(script, Make(field.Name));
            }
            else if (type == typeof(Text) || type == typeof(AudioSource) || type == typeof(Canvas) || type == typeof(Button))
            {
                GameObject go = Make(field.Name);
                field.SetValue(script, go.GetComponent(type) ?? go.AddComponent(type));
            }
        }
    }

    /// <summary>
    /// An object with the components the scripts look up on their objects.
    /// </summary>
    static GameObject Make(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject go in objects)
        {
            go.GetComponent<Image>().enabled = false;
            go.GetComponent<Button>().enabled = false;
            go.GetComponent<Animator>().enabled = false;
            go.GetComponent<AudioSource>().enabled = false;
        }
    }
}
