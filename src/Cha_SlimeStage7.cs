/*
 * Same flow as the stage 6 slime, with its own record key and looser time bands. At start the
 * slime is placed on the x = Green or z = Green edge, chosen by one random draw. Contact with the
 * knight stops the game audio and UI, copies the timer text, may save a record, and starts wait.
 * That coroutine plays the death sequence, opens the result canvas, freezes the knight and grades
 * the captured seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cha_SlimeStage7 : MonoBehaviour
{

    public GameObject Cha_Slime;//敌人的对象

    public AudioSource OVER;
    public AudioSource cizhong;
    public AudioSource GameAudio;
    /// <summary>
    /// The slime is placed on the line where one coordinate equals this value, with the other from
    /// 9 to Green minus one.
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
        // Both clips are paused at start so they sound only when wait plays them.
        cizhong.Pause();
        OVER.Pause();
        temp = UnityEngine.Random.value;

        // For example, a draw of 0.7 with Green 18 sets x to 18 and z to a value from 9 to 17.
        if (temp < 0.5)
        {
            z = Green;
            x = UnityEngine.Random.Range(9, Green);
        }
        else if (temp >= 0.5)
        {
            x = Green;
            z = UnityEngine.Random.Range(9, Green);
        }

        //随机在出口处外生成怪物
        Cha_Slime.transform.position = new Vector3(x, -0.5f, z);


    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter(Collision col)
    {
        // Only the Knight tag triggers the ending.
        if (col.gameObject.tag == "Knight")
        {

            GameObject.Find("Cha_Knight").GetComponent<AudioSource>().Pause();
            GameObject.Find("GameCanvas").GetComponent<AudioSource>().Pause();

            // Everything after this line runs in the current frame, before the coroutine's first
            // wait ends.
            StartCoroutine(wait(1.5f));
            GameObject.Find("GameCanvas").GetComponent<Canvas>().enabled = false;

            GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = false;

            OverTime.text = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().TimeTEXT.text;
            // HighestStage7 is overwritten only when this run's seconds are fewer than the stored
            // value.
            if (GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp < PlayerPrefs.GetInt("HighestStage7"))
            {
                PlayerPrefs.SetInt("HighestStage7", GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp);//通关有时间就存储
            }



        }
    }

    IEnumerator wait(float waitTime)
    {
        Screen.SetResolution(Screen.width, Screen.height, true);

        // Captured before the delays so the grade does not include the seconds that pass during
        // the ending animation.
        int sTime = GameObject.Find("TimeTEXT").GetComponent<TimeScript>().temp;

        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.SetFloat("walk", 2);
        // The knight's walk parameter is set before the first 1.5 s pause; the hit sound, the
        // death cross-fade and the result screen follow at 1.5, 1.8 and 3.8 s.
        yield return new WaitForSeconds(waitTime);
        cizhong.Play();
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("Cha_Slime").GetComponent<Animation>().CrossFade("GreenDead");
        yield return new WaitForSeconds(2f);


        GameAudio.Pause();
        OVER.Play();
        GameObject.Find("OVERCanvas").GetComponent<Canvas>().enabled = true;
        //停止骑士动作
        GameObject.Find("Cha_Knight").GetComponent<Move>().anim.enabled = false;
        // Together with the disabled animator, this keeps the knight from moving on the result
        // screen.
        GameObject.Find("Cha_Knight").GetComponent<Rigidbody>().constraints =
            RigidbodyConstraints.FreezeAll;

        // Integer bands: 0 to 40 gives three stars, 41 to 70 two, 71 to 99 one, and 100 to 129,
        // 130 to 159, 160 to 219 and 220 to 5099 one star each under different titles; 5100 and
        // above match no branch.
        if (sTime <= 40)
        {
            Tittle.text = "大神，收下我的膝盖！";

            yield return new WaitForSeconds(1f);

            // Image and animator come first; the AudioSource is enabled 0.28 s later, and each
            // further star waits another 0.6 s.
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
        if (sTime > 40 && sTime <= 70)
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
        if (sTime > 70 && sTime < 100)
        {
            Tittle.text = "一看你就是老司机！";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 100 && sTime < 130)
        {
            Tittle.text = "来啊，互相伤害啊！";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 130 && sTime < 160)
        {
            Tittle.text = "迷宫爱好者！";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 160 && sTime < 220)
        {
            Tittle.text = "还能再慢点？";

            yield return new WaitForSeconds(1f);

            Star1.GetComponent<Image>().enabled = true;
            Star1.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.28f);
            Star1.GetComponent<AudioSource>().enabled = true;
        }
        if (sTime >= 220 && sTime < 5100)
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
