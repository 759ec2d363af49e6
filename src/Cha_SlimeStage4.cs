/*
 * Runs the stage 4 slime: it spawns at a random point on one edge, and its collision with the
 * Knight-tagged object stops play and records the stage best time. A coroutine then stages the
 * sound, the death animation and the results screen. The star rating comes from a snapshot of
 * TimeScript's integer temp taken at contact, using this stage's bands.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class Cha_SlimeStage4 : MonoBehaviour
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
		// Both sources stay paused from the start until the coroutine calls Play after the
		// collision.
		cizhong.Pause ();
		OVER.Pause ();
		temp = Random.value;
		if (temp < 0.5) {
			z = Green;
			// The free axis starts at 7 rather than 0. With Green = 12, x falls in 7 to 11 while z
			// stays at 12.
			x = Random.Range (7, Green);
		} else if (temp >= 0.5) {
			x = Green;
			z = Random.Range (7, Green);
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
			StartCoroutine (wait (1.5f));
			GameObject.Find ("GameCanvas").GetComponent<Canvas> ().enabled = false;
			GameObject.Find ("Myjoystick").GetComponent<EasyJoystick> ().enable = false;
			OverTime.text = GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().TimeTEXT.text;
			//计算最短用时
			if(GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().temp < PlayerPrefs.GetInt("HighestStage4")){
				// The best time is kept under the HighestStage4 key and is replaced only by a
				// strictly lower value.
				PlayerPrefs.SetInt("HighestStage4",GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().temp);
			}

		}
	}
	IEnumerator wait (float waitTime)
	{
		Screen.SetResolution (Screen.width, Screen.height,true);
		// The time is read once, at contact, so the timer's later changes do not affect the
		// rating.
		int sTime = GameObject.Find ("TimeTEXT").GetComponent<TimeScript> ().temp;
		GameObject.Find ("Cha_Knight").GetComponent<Move> ().anim.SetFloat ("walk", 2f);

		yield return new WaitForSeconds (waitTime);
		cizhong.Play ();


		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("Cha_Slime").GetComponent<Animation> ().CrossFade ("GreenDead");
		yield return new WaitForSeconds (2f);
		GameAudio.Pause ();
		OVER.Play ();
		GameObject.Find ("OVERCanvas").GetComponent<Canvas> ().enabled = true;
		GameObject.Find ("Cha_Knight").GetComponent<Move> ().anim.enabled = false;
		// FreezeAll stops every position and rotation axis of the knight's body while the results
		// show.
		GameObject.Find ("Cha_Knight").GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		// Stage 4 bands: 19 or less gives three stars and 20 to 45 gives two. From 46 up to 6099
		// gives one star, with the title changing at 55, 70, 90 and 120. For sTime = 50 only the
		// 46–54 branch matches, so one star shows.
		if (sTime <=19) {
			Tittle.text = "大神，收下我的膝盖！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
			// Each extra star waits 0.6 s after the previous star's sound, and its own sound
			// follows its image by 0.28 s.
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

		if (sTime >19&& sTime <=45) {
			Tittle.text = "洪荒之力觉醒！";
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
		if (sTime >45&& sTime <55) {
			Tittle.text = "一看你就是老司机！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 
		if (sTime >=55&& sTime <70) {
			Tittle.text = "来啊，互相伤害啊！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 

		if (sTime >=70&& sTime <90) {
			Tittle.text = "迷宫爱好者！";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 
		if (sTime >=90&& sTime <120) {
			Tittle.text = "还能再慢点？";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 
		if (sTime >=120&& sTime <6100) {
			Tittle.text = "这成绩辣眼睛...";
			yield return new WaitForSeconds (1f);
			Star1.GetComponent<Image>().enabled = true;
			Star1.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds (0.28f);
			Star1.GetComponent<AudioSource>().enabled = true;
		} 



	}

}		
