/*
 * Puts the slime at a random point on one of two edges when the stage starts, and ends the stage
 * when the knight touches it. The collision handler silences the knight and game canvas, hides the
 * game UI and joystick, copies the timer text to the result screen and may save a new record, then
 * starts the wait coroutine. That coroutine plays the slime's death, shows the result canvas,
 * freezes the knight and turns the whole seconds read from TimeScript.temp into a title and one to
 * three stars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cha_SlimeStage6 : MonoBehaviour {

    public GameObject Cha_Slime;//敌人的对象

    public AudioSource OVER;
    public AudioSource cizhong;
    public AudioSource GameAudio;
    /// <summary>
    /// Edge coordinate: one of x or z is set to it, and the other is drawn from 9 up to Green minus
    /// one.
    /// </summary>
    public int Green;//限刻度框大小
    private int x;//刻度坐标
    private int z;//刻度坐标

    private float temp;

    public Text OverTime;
    public Text Tittle;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;


    void Start()
    {
        // Both clips are paused here so neither is heard until wait plays them during the ending.
        cizhong.Pause();
        OVER.Pause();
        // Below 0.5 the slime sits on the z = Green edge, otherwise on the x = Green edge; with
        // Green 20 and a draw of 0.3, z is 20 and x is 9 to 19, since the integer Range excludes
        // its upper bound.
        temp = UnityEngine.Random.value;

        if(temp <0.5)
        {
            z = Green;
            x = UnityEngine.Random.Range(9, Green);
        }
        else if(temp >= 0.5)
        {
            x = Green;
            z = UnityEngine.Random.Range(9, Green);
        }

        //随机在出口处外生成怪物
        Cha_Slime.transform.position = new Vector3(x, -0.5f, z);


    }

    // Update is called once per frame
    void Update () {
		
	}
    void OnCollisionEnter(Collision col)
    {
        // Only an object tagged Knight ends the stage; any other contact is ignored.
        if (col.gameObject.tag == "Knight")
        {

            GameObject.Find("Cha_Knight").GetComponent<AudioSource>().Pause();
            GameObject.Find("GameCanvas").GetComponent<AudioSource>().Pause();

            // The coroutine's delayed steps run in later frames, so the lines below it finish
            // first, in this same frame.
            StartCoroutine(wait(1.5f));
            GameObject.Find("GameCanvas").GetComponent<Canvas>().enabled = false;

            GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = false;

            OverTime.text = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().TimeTEXT.text;
            // A smaller second count is a better run, so HighestStage6 is replaced only when this
            // run's time is below the stored one.
            if (GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp < PlayerPrefs.GetInt("HighestStage6"))
            {
                PlayerPrefs.SetInt("HighestStage6", GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp);//通关有时间就存储
            }



        }
    }

    IEnumerator wait(float waitTime)
    {
        Screen.SetResolution(Screen.width, Screen.height, true);

        // The time is read once, before any wait, so the grade uses the time at contact while
        // TimeScript keeps counting through the 3.8 s of delays (1.5 + 0.3 + 2).
        int sTime = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp;

        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.SetFloat("walk", 2);
        yield return new WaitForSeconds(waitTime);
        cizhong.Play();
        yield return new WaitForSeconds(0.3f);
        // The death cross-fade starts 0.3 s after the hit sound, and the result screen follows 2 s
        // later.
        GameObject.Find("Cha_Slime").GetComponent<Animation>().CrossFade("GreenDead");
        yield return new WaitForSeconds(2f);


        GameAudio.Pause();
        OVER.Play();
        GameObject.Find("OVERCanvas").GetComponent<Canvas>().enabled = true;
        //停止骑士动作
        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.enabled = false;
        // Freezing every position and rotation axis keeps the knight's rigidbody still once its
        // animator is off.
        GameObject.Find("Cha_Knight").GetComponent<Rigidbody>().constraints =
            RigidbodyConstraints.FreezeAll;

        // The bands use integer seconds: 0 to 35 gives three stars, 36 to 60 two, 61 to 89 one,
        // and 90 to 109, 110 to 139, 140 to 199 and 200 to 5099 one star each with their own
        // titles; from 5100 on no branch matches, so no title or star is set.
        if (sTime <= 35)
        {
            Tittle.text = "大神，收下我的膝盖！";

            yield return new WaitForSeconds(1f);

            // Each star turns on its image and animator, enables its AudioSource 0.28 s later, and
            // the next star follows after a further 0.6 s.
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
        if (sTime > 35 && sTime <= 60)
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
        if (sTime > 60 && sTime < 90)
        {
            Tittle.text = "一看你就是老司机！";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 90 && sTime < 110)
        {
            Tittle.text = "来啊，互相伤害啊！";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 110 && sTime < 140)
        {
            Tittle.text = "迷宫爱好者！";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 140 && sTime < 200)
        {
            Tittle.text = "还能再慢点？";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 200 && sTime < 5100)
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
