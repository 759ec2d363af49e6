/*
 * Runs a stage's pause and resume flow. Start sets normal time, hides the game-over and pause
 * canvases, starts the timer and music, removes the guide object after five seconds and enables
 * the joystick. PauseGame freezes time with timeScale 0, swaps the game canvas for the pause
 * canvas and disables the joystick. ResumeGame reverses each of those steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour {


	public  Canvas overCanvas;
	public  Canvas gameCanvas;
	public  Canvas pauseCanvas;
	public  Button PAUSE;
	public  Button RESUME;
	public  GameObject zhiyin;
	public AudioSource start;
	public AudioSource pause;

	AsyncOperation async;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		overCanvas.GetComponent<Canvas>().enabled = false;
		pauseCanvas.GetComponent<Canvas>().enabled = false;
		// GameObject.Find looks objects up by name on every call, so the scene must contain
		// objects named exactly TimeTEXT and Myjoystick.
		GameObject.Find("TimeTEXT").GetComponent<TimeScript>().LAST();
		start.enabled = true;
		start.Play();
		Destroy (zhiyin,5);
		GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = true;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PauseGame () {
		pause.enabled = true;
		pause.Play ();
		start.Pause ();
		Time.timeScale = 0;
		gameCanvas.GetComponent<Canvas> ().enabled = false;
		pauseCanvas.GetComponent<Canvas> ().enabled = true;
		GameObject.Find ("Myjoystick").GetComponent<EasyJoystick> ().enable = false;
		start.Pause ();

	}

	public void ResumeGame(){
		pause.enabled = false;
		Time.timeScale = 1;
		pauseCanvas.GetComponent<Canvas>().enabled = false;
		gameCanvas.GetComponent<Canvas>().enabled = true;
		GameObject.Find("Myjoystick").GetComponent<EasyJoystick>().enable = true;
		start.Play();
	}



}
