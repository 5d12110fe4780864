// Stand-in for the platform's share SDK (compiled into 001_com): there is no social network here, so a share is logged.
using UnityEngine;

public class CPFCShareSdk
{
    public static void FacebookShare(string title, string url, string content)
    {
        Debug.Log("share " + title + " " + url + " " + content);
    }
}
