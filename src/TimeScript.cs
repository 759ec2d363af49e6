/*
 * Counts whole seconds since LAST was last called, shows them as mm:ss, and exposes the count in
 * temp for other scripts. It also quits the app when Escape is pressed twice within 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour{

    public Text TimeTEXT;
    private float lastTime;
    private float curTime;
    private int sTime;
    private int mTime;
    public int temp;
    public float i1;
    public float i2;
    public int CiShu;
    // Use this for initialization
    void Start(){

    }
    /// <summary>
    /// Until this is called, lastTime is 0, so the count runs from game start.
    /// </summary>
    public void LAST()
    {
        lastTime = Time.time;
    }
    // Update is called once per frame
    void Update(){
        curTime = Time.time;
        // Each time is truncated before subtracting, so lastTime 3.7 and curTime 10.2 give 10 - 3
        // = 7.
        sTime =(int)curTime - (int)lastTime;
        temp = sTime;
        mTime = sTime / 60;
        if (sTime < 10){
            TimeTEXT.text = "00:0" + sTime;
        }
        if (sTime >= 10 && sTime < 60){
            TimeTEXT.text = "00:" + sTime;
        }

        // For 60 s and above, these later checks overwrite the text set above: 75 s gives "01:15",
        // and 605 s gives "10:05".
        if (mTime>0 && mTime < 10 && sTime %60 < 10){
            TimeTEXT.text = "0" + mTime + ":0" + sTime % 60;
        }
        if (mTime > 0 && mTime < 10 && sTime % 60 >= 10){
            TimeTEXT.text = "0" + mTime + ":" + sTime % 60;
        }
        if (mTime >= 10 && sTime % 60 < 10){
            TimeTEXT.text = mTime + ":0" + sTime % 60; 
        }
        if (mTime >= 10 && sTime % 60 >= 10){
            TimeTEXT.text = mTime + ":" +sTime % 60;
        }

        //退出程序
        if (Input.GetKeyDown(KeyCode.Escape)){
            CiShu += 1;
            if(CiShu == 1)
            {
                i1 = Time.time;
            }
            if(CiShu == 2)
            {
                i2 = Time.time;
                // A second press more than 2 s after the first resets the count, so the next press
                // starts a new pair.
                if (i2 - i1 <= 2)
                {
                    Application.Quit();
                }
                else
                {
                    CiShu = 0;
                }
            }
        }
        
    }
}
