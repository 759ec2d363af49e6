/*
 * Builds a share post from the final time text and opens the ShareSDK platform picker. Start
 * connects the ShareSDK component on the same object to OnShareResultHandler, which takes no
 * action on the result. Capture, which needs Start to have run, picks one of three message texts
 * at random, adds a title and a screenshot path, and shows the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using cn.sharesdk.unity3d;



/// <summary>
/// ShareSDK demo
/// </summary>
public class ShareDemo : MonoBehaviour
{
    private ShareSDK ssdk;
    public Text overTimetext;
    void Start()
	{
        ssdk = this.gameObject.GetComponent<ShareSDK>();
        ssdk.shareHandler = OnShareResultHandler;

    }

    /// <summary>
    /// Capture this instance.
    /// </summary>
    public void Capture()
    {
        ShareContent content = new ShareContent();
        // The three checks split [0, 1] into below 0.33, 0.33 to under 0.66, and 0.66 or above, so
        // exactly one SetText runs, each roughly a third of the time.
        float ran = UnityEngine.Random.value;
        if (ran < 0.33f)
        {
            content.SetText(overTimetext.text+ "！哈哈哈，来超越我吧！游戏在GooglePlay的下载地址：https://play.google.com/store/apps/details?id=com.DALTEREL.StrangeWorld");
        }
        if (ran >= 0.33f && ran < 0.66f)
        {
            content.SetText(overTimetext.text + "！发现一个好玩的迷宫游戏！游戏在GooglePlay的下载地址：https://play.google.com/store/apps/details?id=com.DALTEREL.StrangeWorld");
        }
        if (ran >= 0.66f)
        {
            content.SetText(overTimetext.text + "！先给自己定个小目标，赚个一个亿！游戏在GooglePlay的下载地址：https://play.google.com/store/apps/details?id=com.DALTEREL.StrangeWorld");
        }
        // The title and all three texts start with the same final time text from overTimetext.
        content.SetTitle(overTimetext.text+ "!我挑战了自我！");
        content.SetTitleUrl("https://play.google.com/store/apps/details?id=com.DALTEREL.StrangeWorld");
        content.SetShareType(2);
        // The screenshot is saved as Shot4Share.png, and the content points at that name under
        // persistentDataPath.
        Application.CaptureScreenshot("Shot4Share.png");
        content.SetImagePath(Application.persistentDataPath + "/Shot4Share.png");
        ssdk.ShowPlatformList(null, content, 100, 100);
    }


    private void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
    }
}
