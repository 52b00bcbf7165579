using UnityEngine;

namespace Service_pelvetec_namespace
{
}

/// <summary>
/// Bridge to the Android activity: each call reaches a public method of the current activity, which
/// shows the ad, video or comment prompt.
/// </summary>
public class Service_pelvetec : MonoBehaviour
{
    public static bool UnityEditor = false;

    protected static AndroidJavaObject CurrentActivity()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void CallShowAds()
    {
        CurrentActivity().Call("show_Inter_Ad");
    }

    public void CallVideo(int num)
    {
        CurrentActivity().Call("show_Inter_Video_Ad", num);
    }

    public void CallComment(int num)
    {
        CurrentActivity().Call("show_Comment", num);
    }

    /// <summary>
    /// Asks the activity whether the video buttons appear.
    /// </summary>
    public void CallVideoAppeared()
    {
        CurrentActivity().Call("get_Video_Appear");
    }

    public void CallCommentAppeared()
    {
        CurrentActivity().Call("get_Comment_Appear");
    }
}
