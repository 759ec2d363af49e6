/*
 * Runs the stage-two version of the slime goal: random edge placement at start, then, on contact
 * with the knight, the same shutdown of audio, canvas and joystick, the same timed hit, death and
 * game-over sequence, and a star rating. Compared with Cha_SlimeStage1, only the record key
 * HighestStage2 and the time thresholds differ, so changes to the shared sequence need making in
 * both scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Cha_SlimeStage2 : MonoBehaviour
{
    public GameObject Cha_Slime;
    public AudioSource OVER;
    public AudioSource cizhong;
    public AudioSource GameAudio;
    /// <summary>
    /// Edge coordinate; larger values place the slime farther from the origin along X or Z.
    /// </summary>
    public int Green;
    int x, z;
    float temp;
    public Text OverTime;
    public Text Tittle;
    public GameObject Star1, Star2, Star3;
    void Start()
    {
        cizhong.Pause();
        OVER.Pause();
        // With temp = 0.7 the else branch sets x = Green and z to a random integer from 0 to Green
        // - 1.
        temp = Random.value;
        if (temp < 0.5)
        {
            z = Green;
            x = Random.Range(0, Green);
        }
        else
            if (temp >= 0.5)
        {
            x = Green;
            z = Random.Range(0, Green);
        }
        Cha_Slime.transform.position = new Vector3(x, -0.5f, z);
    }
    void Update()
    {
    }
    void OnCollisionEnter(Collision col)
    {
        // The tag check means only the knight triggers the ending; other contacts leave the stage
        // running.
        if (col.gameObject.tag == "Knight")
        {
            GameObject.Find("Cha_Knight").GetComponent<AudioSource>().Pause();
            GameObject.Find("GameCanvas").GetComponent<AudioSource>().Pause();
            // wait runs synchronously until its first yield, so its timer snapshot is taken at the
            // moment of contact, before the canvas and joystick are disabled.
            StartCoroutine(wait(1.5f));
            GameObject.Find("GameCanvas").GetComponent<Canvas>().enabled = false;
            GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = false;
            OverTime.text = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().TimeTEXT.text;
            // Keeps the smallest temp seen for stage two, so HighestStage2 stores the lowest time
            // rather than the largest.
            if (GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp < PlayerPrefs.GetInt("HighestStage2"))
            {
                PlayerPrefs.SetInt("HighestStage2", GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp);
            }

        }
    }
    IEnumerator wait(float waitTime)
    {
        Screen.SetResolution(Screen.width, Screen.height, true);
        // Snapshot used for the rating after all the delays below.
        int sTime = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp;
        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.SetFloat("walk", 2);
        yield return new WaitForSeconds(waitTime);
        cizhong.Play();
        yield return new WaitForSeconds(0.3f);
        // Finds the slime by name rather than through the Cha_Slime field, so the scene object
        // must be named Cha_Slime.
        GameObject.Find("Cha_Slime").GetComponent<Animation>().CrossFade("GreenDead");
        yield return new WaitForSeconds(2f);
        GameAudio.Pause();
        OVER.Play();
        // 3.8 seconds after contact the result canvas appears, the same moment Move restores its
        // follow camera.
        GameObject.Find("OVERCanvas").GetComponent<Canvas>().enabled = true;
        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.enabled = false;
        GameObject.Find("Cha_Knight").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;  
        // Stage-two tiers: 8 or less gives three stars, 9 to 17 gives two, and 18 to 5099 gives
        // one; each integer up to 5099 falls in exactly one range.
        if (8 >= sTime)
        {
            Tittle.text = "大神，收下我的膝盖！";
            yield return new WaitForSeconds(1f);
            // Same reveal rhythm as stage one: Image and Animator first, AudioSource 0.28 seconds
            // later, and 0.6 seconds before the next star.
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
            yield return new WaitForSeconds(0.6f);
            Star2.GetComponent<Image>().enabled = true;
            Star2.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star2.GetComponent<AudioSource>().enabled = true;
            yield return new WaitForSeconds(0.6f);
            Star3.GetComponent<Image>().enabled = true;
            Star3.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star3.GetComponent<AudioSource>().enabled = true;
        }
        // For sTime = 12 this block runs, showing Star1 and Star2, with Star2's audio enabled 1 +
        // 0.28 + 0.6 + 0.28 = 2.16 seconds after the title is set.
        if (8 < sTime && 17 >= sTime)
        {
            Tittle.text = "洪荒之力觉醒！";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
            yield return new WaitForSeconds(0.6f);
            Star2.GetComponent<Image>().enabled = true;
            Star2.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star2.GetComponent<AudioSource>().enabled = true;
        }
        // The remaining tiers each reveal only Star1 and differ only in the title.
        if (17 < sTime && sTime < 25)
        {
            Tittle.text = "一看你就是老司机！";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (25 <= sTime && sTime < 40)
        {
            Tittle.text = "来啊，互相伤害啊！";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (40 <= sTime && sTime < 60)
        {
            Tittle.text = "迷宫爱好者！";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (60 <= sTime && sTime < 80)
        {
            Tittle.text = "还能再慢点？";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        // 5100 is the upper cutoff; a longer time leaves Tittle and all stars unchanged.
        if (80 <= sTime&&sTime<5100)
        {
            Tittle.text = "这成绩辣眼睛...";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
    }

}
