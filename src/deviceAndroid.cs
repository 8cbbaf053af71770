/*
 * Records a device identifier on a shared component. On Android it prefers the telephony device
 * id, and it falls back to SystemInfo.deviceUniqueIdentifier on other platforms or when that
 * lookup throws.
 */
using UnityEngine;
using UnityEngine.UI;


public class deviceAndroid : MonoBehaviour
{
    public Text deviceID;
    public static deviceAndroid Instance;
    public string deviceIDIMEI;
    public string imei;



    void Start()
    {
        // Assigned on every Start, so Instance refers to the last deviceAndroid that started.
        Instance = this;
        string deviceUniqueID = UnityEngine.SystemInfo.deviceUniqueIdentifier;

        try
        {
            // Set before the Android lookup so that imei still holds this fallback if getDeviceId
            // throws.
            imei = UnityEngine.SystemInfo.deviceUniqueIdentifier;

            if (UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");
                string TELEPHONY_SERVICE = contextClass.GetStatic<string>("TELEPHONY_SERVICE");
                AndroidJavaObject telephonyService = activity.Call<AndroidJavaObject>("getSystemService", TELEPHONY_SERVICE);
                bool isError = false;
                try
                {
                    imei = telephonyService.Call<string>("getDeviceId");
                }
                catch (System.Exception e)
                {
                    isError = true;
                }

            }
            Debug.Log("IMEI: " + imei);
        }
        catch (System.Exception e)
        {
            // Any failure in the calls that fetch the activity or telephony service lands here and
            // is only logged.
            Debug.Log(e.ToString());
        }

        Debug.Log("Device_id====" + deviceUniqueID);
    }

}
