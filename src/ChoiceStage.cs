/*
 * Builds the stage-select screen from saved progress and loads the stage a button asks for. Start
 * reads one saved integer per stage from PlayerPrefs. For each cleared stage it unlocks the next
 * stage's button and lights one to three star images, where a lower stored value earns more stars.
 * Missing keys are first set to 9999 so that unplayed stages fail every test below. Each public
 * handler shows a loading image and then requests a fixed scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 
using UnityEngine.UI;  

public class ChoiceStage : MonoBehaviour {

    /// <summary>
    /// Only the Button component of these objects is switched on, when the stage before them passes
    /// its unlock threshold; Stage1 has no field because it is never locked here.
    /// </summary>
    public  GameObject Stage2Object;
    public  GameObject Stage3Object;
    public  GameObject Stage4Object;
    public  GameObject Stage5Object;
    public  GameObject Stage6Object;
    public  GameObject Stage7Object;

    /// <summary>
    /// StarNM is star M of stage N. Stars are enabled in order 1, 2, 3 because each test is nested
    /// inside the looser one, so a star never shows without the stars before it.
    /// </summary>
    public  GameObject Star11;
    public  GameObject Star12;
    public  GameObject Star13;

    public  GameObject Star21;
    public  GameObject Star22;
    public  GameObject Star23;

    public  GameObject Star31;
    public  GameObject Star32;
    public  GameObject Star33;

    public  GameObject Star41;
    public  GameObject Star42;
    public  GameObject Star43;

    public  GameObject Star51;
    public  GameObject Star52;
    public  GameObject Star53;

    public  GameObject Star61;
    public  GameObject Star62;
    public  GameObject Star63;

    public  GameObject Star71;
    public  GameObject Star72;
    public  GameObject Star73;

    /// <summary>
    /// On unlock the Btn image is shown and the matching Lock image is hidden, so the two swap
    /// places visually.
    /// </summary>
    public  GameObject Stage2Btn;
    public  GameObject Stage3Btn;
    public  GameObject Stage4Btn;
    public  GameObject Stage5Btn;
    public  GameObject Stage6Btn;
    public  GameObject Stage7Btn;

    public  GameObject Stage2Lock; 
    public  GameObject Stage3Lock;
    public  GameObject Stage4Lock;
    public  GameObject Stage5Lock;
    public  GameObject Stage6Lock;
    public  GameObject Stage7Lock;
    
	/// <summary>
	/// Enabled by every scene-loading handler before the load call.
	/// </summary>
	public GameObject LoadingPic;
    
    void Start () {

        // PlayerPrefs.GetInt returns 0 for an absent key. Replacing it with 9999 places unplayed
        // stages above every unlock and star threshold, so a fresh save starts with only stage 1
        // open and no stars. A stored 0 is treated the same way.
        if (PlayerPrefs.GetInt("HighestStage1") == 0)
        {
            PlayerPrefs.SetInt("HighestStage1", 9999);
        }

        if (PlayerPrefs.GetInt("HighestStage2") == 0)
        {
            PlayerPrefs.SetInt("HighestStage2", 9999);

        }

        if (PlayerPrefs.GetInt("HighestStage3") == 0)
        {
            PlayerPrefs.SetInt("HighestStage3", 9999);
        }

        if (PlayerPrefs.GetInt("HighestStage4") == 0)
        {
            PlayerPrefs.SetInt("HighestStage4", 9999);

        }

        if (PlayerPrefs.GetInt("HighestStage5") == 0)
        {
            PlayerPrefs.SetInt("HighestStage5", 9999);

        }

        if (PlayerPrefs.GetInt("HighestStage6") == 0)
        {
            PlayerPrefs.SetInt("HighestStage6", 9999);
        }

        if (PlayerPrefs.GetInt("HighestStage7") == 0)
        {
            PlayerPrefs.SetInt("HighestStage7", 9999);
        }


        //关卡解锁
        if (PlayerPrefs.GetInt("HighestStage1") < 60)
        {
            Stage2Lock.GetComponent<Image>().enabled = false;
            Stage2Btn.GetComponent<Image>().enabled = true;
            Stage2Object.GetComponent<Button>().enabled = true;
            // The first star comes with the unlock itself, so any value under 60 shows at least
            // one star.
            Star11.GetComponent<Image>().enabled = true;

            // Worked example: a stored 6 passes < 60 and <= 8 but not <= 4, so stage 2 unlocks and
            // Star11 and Star12 show while Star13 stays hidden.
            if (PlayerPrefs.GetInt("HighestStage1") <= 8)
            {
                Star12.GetComponent<Image>().enabled = true;

                if (PlayerPrefs.GetInt("HighestStage1") <= 4)
                {
                    Star13.GetComponent<Image>().enabled = true;

                }

            }

        }
        // Each stage has its own three thresholds. Here, under 80 unlocks stage 3, 17 or less adds
        // the second star, and 8 or less adds the third.
        if (PlayerPrefs.GetInt("HighestStage2") < 80)
        {
            Stage3Lock.GetComponent<Image>().enabled = false;
            Stage3Btn.GetComponent<Image>().enabled = true;
            Stage3Object.GetComponent<Button>().enabled = true;
            Star21.GetComponent<Image>().enabled = true;

            if (PlayerPrefs.GetInt("HighestStage2") <= 17)
            {
                Star22.GetComponent<Image>().enabled = true;

                if (PlayerPrefs.GetInt("HighestStage2") <= 8)
                {
                    Star23.GetComponent<Image>().enabled = true;

                }

            }
        }
        if (PlayerPrefs.GetInt("HighestStage3") < 110)
        {
            Stage4Lock.GetComponent<Image>().enabled = false;
            Stage4Btn.GetComponent<Image>().enabled = true;
            Stage4Object.GetComponent<Button>().enabled = true;
            Star31.GetComponent<Image>().enabled = true;

            if (PlayerPrefs.GetInt("HighestStage3") <= 38)
            {
                Star32.GetComponent<Image>().enabled = true;

                if (PlayerPrefs.GetInt("HighestStage3") <= 16)
                {
                    Star33.GetComponent<Image>().enabled = true;

                }

            }
        }
        if (PlayerPrefs.GetInt("HighestStage4") < 120)
        {
            Stage5Lock.GetComponent<Image>().enabled = false;
            Stage5Btn.GetComponent<Image>().enabled = true;
            Stage5Object.GetComponent<Button>().enabled = true;
            Star41.GetComponent<Image>().enabled = true;

            if (PlayerPrefs.GetInt("HighestStage4") <= 45)
            {
                Star42.GetComponent<Image>().enabled = true;

                if (PlayerPrefs.GetInt("HighestStage4") <= 19)
                {
                    Star43.GetComponent<Image>().enabled = true;

                }

            }
        }
        if (PlayerPrefs.GetInt("HighestStage5") < 160)
        {
            Stage6Lock.GetComponent<Image>().enabled = false;
            Stage6Btn.GetComponent<Image>().enabled = true;
            Stage6Object.GetComponent<Button>().enabled = true;
            Star51.GetComponent<Image>().enabled = true;

            if (PlayerPrefs.GetInt("HighestStage5") <= 50)
            {
                Star52.GetComponent<Image>().enabled = true;

                if (PlayerPrefs.GetInt("HighestStage5") <= 25)
                {
                    Star53.GetComponent<Image>().enabled = true;

                }

            }
        }

        if (PlayerPrefs.GetInt("HighestStage6") < 200)
        {
            Stage7Lock.GetComponent<Image>().enabled = false;
            Stage7Btn.GetComponent<Image>().enabled = true;
            Stage7Object.GetComponent<Button>().enabled = true;
            Star61.GetComponent<Image>().enabled = true;

            if (PlayerPrefs.GetInt("HighestStage6") <= 60)
            {
                Star62.GetComponent<Image>().enabled = true;

                if (PlayerPrefs.GetInt("HighestStage6") <= 35)
                {
                    Star63.GetComponent<Image>().enabled = true;

                }

            }
        }

        // Stage 7 has no following stage, so its value only controls its own three stars.
        if (PlayerPrefs.GetInt("HighestStage7") < 220)
        {
            Star71.GetComponent<Image>().enabled = true;

            if (PlayerPrefs.GetInt("HighestStage7") <= 70)
            {
                Star72.GetComponent<Image>().enabled = true;

                if (PlayerPrefs.GetInt("HighestStage7") <= 40)
                {
                    Star73.GetComponent<Image>().enabled = true;

                }

            }
        }

        // Time.timeScale is global and survives scene loads. Pause screens elsewhere set it to 0,
        // so it is reset here so this scene runs at normal speed.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Button handler. The string argument is ignored and the scene name is fixed, so each stage
    /// needs its own handler.
    /// </summary>
    public void Stage1(string scenes)
    {
        LoadingPic.GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Stage1");
    }

    public void Stage2(string scenes)
    {
        LoadingPic.GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Stage2");
    }

    public void Stage3(string scenes)
    {
        LoadingPic.GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Stage3");
    }

    public void Stage4(string scenes)
    {
        LoadingPic.GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Stage4");
    }

    public void Stage5(string scenes)
    {
        LoadingPic.GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Stage5");
    }

    public void Stage6(string scenes)
    {
        LoadingPic.GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Stage6");
    }

    public void Stage7(string scenes)
    {
        LoadingPic.GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Stage7");
    }


	/// <summary>
	/// A button handler that takes a string, separate from the parameterless lifecycle Start above.
	/// It shows the loading image and loads the scene named Start.
	/// </summary>
	public void Start(string scenes){
		LoadingPic.GetComponent<Image>().enabled = true;
		SceneManager.LoadScene("Start");
	}

}
