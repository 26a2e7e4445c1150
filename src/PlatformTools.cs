/*
 * Android helpers. Current returns the Unity player's activity on Android and null elsewhere.
 * OnRateUs opens a market: URL for this app's package name.
 */
using UnityEngine;

public class PlatformTools
{
    public static AndroidJavaObject Current()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return null;
    }
    //获得当前应用包名
    public static string getPackageName()
    {
        return Current().Call<string>("getPackageName");
    }
    //跳转到指定应用市场并下载游戏
    public static void OnRateUs()
    {
        Application.OpenURL("market://details?id=" + getPackageName());
    }
}
