/*
 * Drives the stage 5 slime: Start places it on a random edge point, and contact with a
 * Knight-tagged object ends the stage. The handler halts audio and input, shows the time and
 * updates the HighestStage5 best. It then leaves the timed death sequence and star rating to the
 * wait coroutine. The rating uses a time snapshot taken at contact and this stage's own bands.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class Cha_SlimeStage5 : MonoBehaviour
{

	public GameObject Cha_Slime ;
	public AudioSource OVER;
	public AudioSource cizhong;
	public AudioSource GameAudio;
	public int Green;

	private int x;
	private int z;

	private float temp;

	public Text OverTime;
	public Text Tittle;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;



	// Use this for initialization
	void Start ()
	{
		cizhong.Pause ();
		OVER.Pause ();
		temp = Random.value;
		if (temp < 0.5) {
			z = Green;
			// The free coordinate is drawn from 9 up to Green minus 1. With Green = 14 and temp
			// below 0.5, z is 14 and x is one of 9 to 13.
			x = Random.Range (9, Green);
		} else if (temp >= 0.5) {
			x = Green;
			z = Random.Range (9, Green);
		}
		Cha_Slime.transform.position = new Vector3 (x, -0.5f, z);


	}
	
	// Update is called once per frame
	void Update ()
	{
	

	}

	//敌人碰撞到人物触发消失
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Knight")
		{			
			
			GameObject.Find ("Cha_Knight").GetComponent<AudioSource> ().Pause ();
			GameObject.Find ("GameCanvas").GetComponent<AudioSource> ().Pause ();
			// The coroutine starts before the UI is switched off, and its code up to the first
			// wait runs at once, inside this call.
			StartCoroutine (wait (1.5f));
			GameObject.Find ("GameCanvas").GetComponent<Canvas> ().enabled = false;
			GameObject.Find ("Myjoystick").GetComponent<EasyJoystick> ().enable = false;
			OverTime.text = GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().TimeTEXT.text;
			//计算最短用时
			if(GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().temp < PlayerPrefs.GetInt("HighestStage5")){
				// Only a time strictly below the stored HighestStage5 value overwrites it.
				PlayerPrefs.SetInt("HighestStage5",GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().temp);
			}

		}
	}
	IEnumerator wait (float waitTime)
	{
		Screen.SetResolution (Screen.width, Screen.height,true);
		// The snapshot taken here is the same value compared against the stored best above.
		int sTime = GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().temp;
		GameObject.Find ("Cha_Knight").GetComponent<Move> ().anim.SetFloat ("walk", 2f);

		// The first wait is the 1.5 s passed in, so the hit sound plays 1.5 s after contact. The
		// music and the results canvas follow 2.3 s later.
		yield return new WaitForSeconds (waitTime);
		cizhong.Play ();


		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("Cha_Slime").GetComponent<Animation> ().CrossFade ("GreenDead");
		yield return new WaitForSeconds (2f);
		GameAudio.Pause ();
		OVER.Play ();
		GameObject.Find ("OVERCanvas").GetComponent<Canvas> ().enabled = true;
		GameObject.Find ("Cha_Knight").GetComponent<Move> ().anim.enabled = false;
		GameObject.Find ("Cha_Knight").GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		// Stage 5 bands: 25 or less gives three stars and 26 to 50 gives two. From 51 up to 5099
		// gives one star, with the title changing at 70, 100, 120 and 160. For sTime = 100 only
		// the 100–119 branch matches, so one star shows.
		if (sTime <=25) {
			Tittle.text = "大神，收下我的膝盖！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
			yield return new WaitForSeconds (0.6f);
			Star2.GetComponent<Image>().enabled = true;
			Star2.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star2.GetComponent<AudioSource>().enabled = true;
			yield return new WaitForSeconds (0.6f);
			Star3.GetComponent<Image>().enabled = true;
			Star3.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star3.GetComponent<AudioSource>().enabled = true;
		} 

		if (sTime >25&& sTime <=50) {
			Tittle.text = "洪荒之力觉醒！";
			// Each star's image and animator turn on first, and its sound is enabled 0.28 s later.
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
			yield return new WaitForSeconds (0.6f);
			Star2.GetComponent<Image>().enabled = true;
			Star2.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star2.GetComponent<AudioSource>().enabled = true;
		} 
		if (sTime >50&& sTime <70) {
			Tittle.text = "一看你就是老司机！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 
		if (sTime >=70&& sTime <100) {
			Tittle.text = "来啊，互相伤害啊！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 

		if (sTime >=100&& sTime <120) {
			Tittle.text = "迷宫爱好者！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 
		if (sTime >=120&& sTime <160) {
			Tittle.text = "还能再慢点？";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 
		if (sTime >=160&& sTime <5100) {
			Tittle.text = "这成绩辣眼睛...";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 



	}

}		
