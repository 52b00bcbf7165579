/*
 * Bridges to the current Android activity: CallVideo stores the request number and passes it to
 * the activity's show_Inter_Video_Ad method, and GetVideoCallback receives a true/false string
 * back.
 */
using UnityEngine;


public class ServicePelvetecDongBlock : Service_pelvetec
{
    public int order_num_Block;
    public void CallVideo(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//创建对象
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        order_num_Block = num;
        jo.Call("show_Inter_Video_Ad", order_num_Block); //执行android的公开方法
    }

    public void GetVideoCallback(string str)
    {
        if (bool.Parse(str))
        {
            Debug.Log("+++++++++++");
        }
    }

}
