/*
 * Shows the start screen: after a 2 s delay it removes the loading object and starts the menu
 * sound, and the start button loads the StageMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour {

    public Canvas startCanvas;
    public Button START;
    public GameObject load;
    public AudioSource startSound;
    private AsyncOperation async;

    // Use this for initialization
    void Start () {
        StartCoroutine(wait(2f));
        // This runs before the coroutine's 2 s wait ends, so the sound stays silent until the
        // loading object is gone.
        startSound.Pause();

    }

    public void StartLevel(string scenes) {
        SceneManager.LoadScene("StageMenu");
    }

    IEnumerator wait(float waitTime)
    {
        Screen.SetResolution(Screen.width, Screen.height, true);
        yield return new WaitForSeconds(waitTime);
        Destroy(load);
        startSound.Play();
    }
}
