/*
 * Places the slime at a random point on one edge of the stage when the scene starts, and runs the
 * stage-one ending when the knight touches it. OnCollisionEnter pauses the knight and game-canvas
 * audio, hides the game canvas, disables the joystick, copies the timer text into OverTime and may
 * update the HighestStage1 record. It then hands the rest to the wait coroutine. The coroutine
 * plays the hit sound, the slime's death animation and the game-over music, shows OVERCanvas and
 * freezes the knight. Last, it sets a title and reveals one to three stars based on the finishing
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Cha_SlimeStage1 : MonoBehaviour
{
    public GameObject Cha_Slime;
    public AudioSource OVER;
    public AudioSource cizhong;
    public AudioSource GameAudio;
    /// <summary>
    /// Edge coordinate used by Start: one of x or z is set to this value and the other is drawn
    /// below it.
    /// </summary>
    public int Green;
    int x, z;
    float temp;
    public Text OverTime;
    public Text Tittle;
    public GameObject Star1, Star2, Star3;
    void Start()
    {
        // Both clips are paused at start so neither sounds before the knight reaches the slime;
        // wait plays them later.
        cizhong.Pause();
        OVER.Pause();
        // A uniform draw in [0, 1] picks which of the two edges the slime is placed on, each about
        // half the time.
        temp = Random.value;
        if (temp < 0.5)
        {
            z = Green;
            // The integer Random.Range excludes its upper bound, so with Green = 10 and temp = 0.3
            // the slime lands at z = 10 and x from 0 to 9.
            x = Random.Range(0, Green);
        }
        else
            if (temp >= 0.5)
        {
            x = Green;
            z = Random.Range(0, Green);
        }
        // The height is fixed at -0.5 on either edge.
        Cha_Slime.transform.position = new Vector3(x, -0.5f, z);
    }
    void Update()
    {
    }
    void OnCollisionEnter(Collision col)
    {
        // Only objects tagged Knight end the stage; any other collision is ignored.
        if (col.gameObject.tag == "Knight")
        {
            GameObject.Find("Cha_Knight").GetComponent<AudioSource>().Pause();
            GameObject.Find("GameCanvas").GetComponent<AudioSource>().Pause();
            // StartCoroutine runs wait synchronously up to its first yield, so the resolution
            // change, timer snapshot and walk value happen before the lines below.
            StartCoroutine(wait(1.5f));
            GameObject.Find("GameCanvas").GetComponent<Canvas>().enabled = false;
            GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = false;
            
            // The shown final time is the timer's displayed text, while the record below uses its
            // integer temp value.
            OverTime.text = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().TimeTEXT.text;
            // Lower times count as better: the stored HighestStage1 value is replaced only when
            // this run's temp is smaller.
            if (GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp < PlayerPrefs.GetInt("HighestStage1"))
            {
                PlayerPrefs.SetInt("HighestStage1", GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp);
            }
        }
    }
    IEnumerator wait(float waitTime)
    {
        Screen.SetResolution(Screen.width, Screen.height, true);
        // Captured before any delay, so the rating uses the value at the moment of contact.
        int sTime = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp;
        // Sets the knight's walk parameter to 2 through the anim field that Move fills in its
        // Start.
        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.SetFloat("walk", 2);
        yield return new WaitForSeconds(waitTime);
        cizhong.Play();
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("Cha_Slime").GetComponent<Animation>().CrossFade("GreenDead");
        yield return new WaitForSeconds(2f);
        // After 1.5 + 0.3 + 2 = 3.8 seconds from contact, the game music gives way to the
        // game-over clip and the result canvas appears.
        GameAudio.Pause();
        OVER.Play();
        GameObject.Find("OVERCanvas").GetComponent<Canvas>().enabled = true;
        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.enabled=false;
        // FreezeAll on the knight's Rigidbody stops all movement and rotation while the result
        // screen is up.
        GameObject.Find("Cha_Knight").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;  
        // Ratings by sTime: 4 or less earns three stars, 5 to 8 earns two, and every value from 9
        // to 5099 earns one, each tier with its own title; the integer ranges do not overlap, so
        // at most one block runs, and at 5100 or more none does.
        if (4 >= sTime)
        {
            Tittle.text = "大神，收下我的膝盖！";
            yield return new WaitForSeconds(1f);
            // Each star is revealed by enabling its Image and Animator, then its AudioSource 0.28
            // seconds later, with 0.6 seconds before the next star; for sTime = 3 the third star's
            // audio is enabled 1 + 3 × 0.28 + 2 × 0.6 = 3.04 seconds after the title is set.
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
        // With sTime = 6 this block reveals Star1 and Star2 only; Star3 stays hidden.
        if (4 < sTime && 8 >= sTime)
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
        // From here on every tier reveals only Star1 and differs just in the title text.
        if (8 < sTime && sTime < 15)
        {
            Tittle.text = "一看你就是老司机！";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (15 <= sTime && sTime < 20)
        {
            Tittle.text = "来啊，互相伤害啊！";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (20 <= sTime && sTime < 30)
        {
            Tittle.text = "迷宫爱好者！";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (30 <= sTime && sTime < 60)
        {
            Tittle.text = "还能再慢点？";
            yield return new WaitForSeconds(1f);
            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (60 <= sTime && sTime < 5100)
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
