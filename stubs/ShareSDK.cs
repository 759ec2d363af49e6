// Stand-in for ShareSDK's Unity plug-in (cn.sharesdk.unity3d): no network; the platform list keeps
// the content it got, for the host to read, and prints its text.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum ResponseState
    {
        Success,
        Fail,
        Cancel
    }

    public enum PlatformType
    {
        SinaWeibo,
        WeChat,
        QQ,
        Facebook,
        Twitter
    }

    public delegate void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

    public class ShareContent
    {
        public string text { get; private set; }
        public string title { get; private set; }
        public string titleUrl { get; private set; }
        public int shareType { get; private set; }
        public string imagePath { get; private set; }

        public void SetText(string text)
        {
            this.text = text;
        }

        public void SetTitle(string title)
        {
            this.title = title;
        }

        public void SetTitleUrl(string titleUrl)
        {
            this.titleUrl = titleUrl;
        }

        public void SetShareType(int shareType)
        {
            this.shareType = shareType;
        }

        public void SetImagePath(string imagePath)
        {
            this.imagePath = imagePath;
        }
    }

    public class ShareSDK : MonoBehaviour
    {
        public ShareResultHandler shareHandler;
        // Read by the host: what the platform list got last.
        public ShareContent shown;

        // No platforms (null) lists them all.
        public void ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            shown = content;
            Debug.Log(content.text);
        }
    }
}
